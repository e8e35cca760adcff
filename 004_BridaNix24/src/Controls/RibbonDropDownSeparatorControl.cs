/*
 * An empty UserControl type; any look it has must come from a style or template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Elsalix.BridaNix.Controls
{
    public class RibbonDropDownSeparatorControl : UserControl
    {
        public RibbonDropDownSeparatorControl()
        {
        }
    }
}
