// Stand-in for WPF's System.Windows.Input.InputBinding and KeyBinding (PresentationCore, which Mono
// lacks), written from the view models' calls: a key gesture bound to a command, for the main
// window's key bindings.
namespace System.Windows.Input
{
    public class InputBinding
    {
        public InputBinding(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
    }

    public class KeyBinding : InputBinding
    {
        public KeyBinding(ICommand command, Key key, ModifierKeys modifiers)
            : base(command)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public Key Key { get; }

        public ModifierKeys Modifiers { get; }
    }
}
