/*
 * Processing-owned property window view model with nothing beyond its base constructor call.
 */
using Elsalix.VelveTia;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.General
{
    public class MetersWindow_VM : BaseProperty_VM
    {
        public MetersWindow_VM() : base(WINDOW_OWNER.PROCESSING) { }
    }
    
}
