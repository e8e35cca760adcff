/*
 * Code-behind that loads the block's XAML layout and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    public partial class ProcessingBlock_BE : UserControl
    {
        public ProcessingBlock_BE()
        {
            this.InitializeComponent();
        }
    }
}
