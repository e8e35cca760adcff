using System.Windows;
using System.Windows.Media;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// Finds elements above and below an element in the visual tree
    /// </summary>
    public static class VisualTreeExtensions
    {
        #region Public Methods

        // The first child of type T and the name given, at any depth
        public static T FindChild<T>(this DependencyObject parent, string childName) where T : DependencyObject
        {
            return ControlHelper.FindChild<T>(parent, childName);
        }

        // The nearest element above of type T; null when there is none
        public static T GetVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            // Starts at the parent, so the element itself is never returned even if it is a T.
            // VisualTreeHelper.GetParent accepts only Visual or Visual3D objects and throws for
            // others.
            DependencyObject parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }

        #endregion
    }
}
