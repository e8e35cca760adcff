using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
  public partial class NameControl : UserControl
  {
    public NameControl()
    {
      InitializeComponent();
    }
  }
}
