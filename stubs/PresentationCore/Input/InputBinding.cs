// Stand-in for WPF's System.Windows.Input.InputBinding and KeyBinding (PresentationCore, which Mono
// lacks), written from the view models' calls: they make the main window's key bindings, which
// only a WPF window reads, so here a binding keeps nothing.
namespace System.Windows.Input
{
    public class InputBinding
    {
    }

    public class KeyBinding : InputBinding
    {
        /// <summary>
        /// The command, key and modifiers are dropped here, while WPF's KeyBinding keeps them as
        /// its Command and Gesture.
        /// </summary>
        public KeyBinding(ICommand command, Key key, ModifierKeys modifiers)
        {
        }
    }
}
