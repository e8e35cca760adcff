using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// The part of a processing block or a room segment that takes drops (and hands them on to its parent)
    /// </summary>
    public class DropPanelControl : Border
    {
        #region Construction

        public DropPanelControl()
        {
            AllowDrop = true;
            // Transparent rather than null so empty areas still receive drop events.
            Background = Brushes.Transparent;
        }

        #endregion
    }
}
