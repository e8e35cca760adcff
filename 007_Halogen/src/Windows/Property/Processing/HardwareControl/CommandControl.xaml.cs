/*
 * User control whose constructor only loads its markup; HardwareControlWindow adds it for Command
 * control items, and it inherits that window's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;


namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    public partial class CommandControl : UserControl
    {
        #region Constructor
        public CommandControl()
        {
            InitializeComponent();
        }
        #endregion //Constructor
    }
}
