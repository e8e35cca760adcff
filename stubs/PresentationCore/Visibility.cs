// Stand-in for WPF's System.Windows.Visibility (PresentationCore, which Mono lacks): the value the
// navigation view model gives the birds-eye view.
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}
