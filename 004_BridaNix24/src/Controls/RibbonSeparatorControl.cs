using System.Windows;
using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// The Vertical Separator.
    /// </summary>
    public class RibbonSeparatorControl : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RibbonSeparatorControl()
        {
        }
    }
}
