/*
 * Builds the host processing palette from six fixed categories, in the order dynamics, filters,
 * misc, mixers, paging/room combine and selectors. Each category object is both added to
 * BlockCategories and exposed through its own property, so callers can add blocks to a specific
 * category without searching the collection. No input or output category is created here, even
 * though block entries have cursors for those categories.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using GalaSoft.MvvmLight;
    using Elsalix.Rooster.Model;
    using Elsalix.Rooster.ViewModel.Enums;
    using System.Collections.ObjectModel;

    public class ProcessingPalette_HostProcessing_VM : ViewModelBase
    {
        public ProcessingPalette_HostProcessing_VM()
        {
            // Created first because each category is appended to it as it is built.
            BlockCategories = new ObservableCollection<ProcessingPalette_HostProcessing_Category_VM>();

            // The property and the collection entry refer to the same instance, so blocks added
            // through DynamicsCategory appear in BlockCategories.
            DynamicsCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.DYNAMICS };
            BlockCategories.Add(DynamicsCategory);

            FiltersCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.FILTERS };
            BlockCategories.Add(FiltersCategory);

            MiscCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.MISC };
            BlockCategories.Add(MiscCategory);

            MixersCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.MIXERS };
            BlockCategories.Add(MixersCategory);

            PageRoomCombineCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE };
            BlockCategories.Add(PageRoomCombineCategory);

            SelectorsCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.SELECTORS };
            BlockCategories.Add(SelectorsCategory);
        }

        public ObservableCollection<ProcessingPalette_HostProcessing_Category_VM> BlockCategories
        {
            get;
            private set;
        }

        public ProcessingPalette_HostProcessing_Category_VM DynamicsCategory
        {
            get;
            private set;
        }
        public ProcessingPalette_HostProcessing_Category_VM FiltersCategory
        {
            get;
            private set;
        }
        public ProcessingPalette_HostProcessing_Category_VM MiscCategory
        {
            get;
            private set;
        }
        public ProcessingPalette_HostProcessing_Category_VM MixersCategory
        {
            get;
            private set;
        }
        public ProcessingPalette_HostProcessing_Category_VM PageRoomCombineCategory
        {
            get;
            private set;
        }
        public ProcessingPalette_HostProcessing_Category_VM SelectorsCategory
        {
            get;
            private set;
        }
    }
}
