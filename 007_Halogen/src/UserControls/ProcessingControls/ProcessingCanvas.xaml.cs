/*
 * Code-behind for the canvas view that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    public partial class ProcessingCanvas : UserControl
    {
        public ProcessingCanvas()
        {
            this.InitializeComponent();
        }
    }
}
