using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.View.Converters;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// base type for all models so we can get access to some less specific data from all hardware controls easily
    /// </summary>
    public class BaseHardwareControl : UserControl
    {

    }
}
