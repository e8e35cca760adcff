#region ----- Using Directives -----
using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
#endregion

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Logic for DelaySimpleWindow.xaml
    /// </summary>
    public partial class DelaySimpleWindow
    {
        #region Constructor
        
        /// <summary>
        /// Default Contructor.
        /// </summary>
        public DelaySimpleWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            // Loads the DelaySimpleWindow.xaml layout. The base constructor has already received
            // the view model by this point.
            InitializeComponent();
        }
        #endregion
    } // END class
} // END namespace
