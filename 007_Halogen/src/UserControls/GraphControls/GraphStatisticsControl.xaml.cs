using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
}
