using System.Windows;
using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// The Horizontal Separator.
    /// </summary>
    public class RibbonSeparatorControlHorizontal : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RibbonSeparatorControlHorizontal()
        {
        }
    }
}
