/*
 * Observable collection of processing-item view-models; it adds nothing to the base collection
 * beyond a parameterless constructor.
 */
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace;



namespace Elsalix.Rooster.ViewModel.Managers
{
    public class SelectionList : ElsalixObservableCollection<BaseProcessingItem_VM>
    {
        public SelectionList()
            : base()
        {
              
        }
    }
}
