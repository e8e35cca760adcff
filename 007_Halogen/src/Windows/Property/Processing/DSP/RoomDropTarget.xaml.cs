/*
 * Code-behind that only builds the room drop target's XAML content.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RoomDropTarget
    {
        public RoomDropTarget()
        {
            InitializeComponent();
        }
    }
}
