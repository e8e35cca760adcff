/*
 * Code-behind for a UserControl whose constructor loads its XAML content; its Loaded handler reads
 * the DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Framework
{
    /// <summary>
    /// Interaction logic for PeakMeterSettingsControl.xaml
    /// </summary>
    public partial class PeakMeterSettingsControl : UserControl
    {
        public PeakMeterSettingsControl()
        {
            InitializeComponent();         
        }

        /// <summary>
        /// Runs when the control is loaded, by which point the inherited DataContext has been set.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext;
        }
    }
}
