// Stand-in for WPF's System.Windows.Input.Keyboard (PresentationCore, which Mono lacks), written from
// the view models' calls: the modifier keys held down. No keyboard reaches this process, so none is.
namespace System.Windows.Input
{
    public static class Keyboard
    {
        public static ModifierKeys Modifiers
        {
            // Always None here, unlike WPF, which gives the modifier keys held down at the moment.
            get { return ModifierKeys.None; }
        }
    }
}
