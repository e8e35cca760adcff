// Stand-in for WPF's System.Windows.Input.InputBindingCollection (PresentationCore, which Mono
// lacks), written from the view models' calls: the list of key bindings the main window takes.
using System.Collections.Generic;

namespace System.Windows.Input
{
    public sealed class InputBindingCollection
    {
        /// <summary>
        /// Unlike WPF's collection, this one has no indexer, count or enumerator, so nothing reads
        /// these back.
        /// </summary>
        private readonly List<InputBinding> _bindings = new List<InputBinding>();

        public InputBindingCollection()
        {
        }

        public int Add(InputBinding inputBinding)
        {
            if (inputBinding == null)
            {
                throw new ArgumentNullException(nameof(inputBinding));
            }

            _bindings.Add(inputBinding);
            return _bindings.Count - 1;
        }
    }
}
