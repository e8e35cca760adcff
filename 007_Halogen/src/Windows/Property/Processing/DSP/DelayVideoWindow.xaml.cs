#region ----- Using Directives -----
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
#endregion

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Logic for DelayVideoWindow.xaml
    /// </summary>
    public partial class DelayVideoWindow
    {
        #region Constructor
        
        /// <summary>
        /// Default Contructor.
        /// </summary>
        public DelayVideoWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            // Builds the controls from DelayVideoWindow.xaml. The view model went to the base
            // constructor, which always runs before this body.
            InitializeComponent();
        }
        #endregion
    } // END class
} // END namespace
