// Stand-in for WPF's System.Windows.UIElement and IInputElement (PresentationCore, which Mono
// lacks), written from the view models' use: an element of the view a drag happens over (the
// workspace the edge-drag view models and drop targets are given). It has no layout: it sits at
// the origin of the view.
namespace System.Windows
{
    public interface IInputElement
    {
    }

    public class UIElement : DependencyObject, IInputElement
    {
        public UIElement()
        {
        }
    }
}
