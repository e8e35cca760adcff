/*
 * ToolbarButton is a NormalButton preset for toolbars: borderless, horizontal, at least 10 pixels
 * wide and with a 1-pixel border on each side.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class ToolbarButton : Inherited from [NormalButton].
    /// </summary>
    public class ToolbarButton : NormalButton
    {
        #region	Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ToolbarButton()
        {
            this.MinWidth = 10;
            // Set in the constructor, before Initialized is raised, so the base handler sees true
            // and assigns the borderless style.
            this.IsBorderless = true;
            this.Orientation = System.Windows.Controls.Orientation.Horizontal;
            this.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
        }

        #endregion
    }
}
