using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.BridaNix.Controls;
using static Elsalix.Rooster.ViewModel.VMLocator;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RoomCombineWindow
    {
        public RoomCombineWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is a depth-first search for the first visual whose parent is an ItemsPresenter,
        /// which is the items panel. It returns null if there is none.
        /// </summary>
        private object FindItemsPanel(Visual visual)
        {
            // Get the number of children of the visualized item:
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++) {
                // Get a child at the specified index:
                Visual element = VisualTreeHelper.GetChild(visual, i) as Visual;

                // Do the processing only if the element is not null:
                if (element != null) {
                    // The panel is the element hosted directly by an ItemsPresenter:
                    if (element != null && VisualTreeHelper.GetParent(element) is ItemsPresenter) {
                        return element;
                    }

                    // Search the children of this element:
                    object itemsPanel = FindItemsPanel(element);
                    if (itemsPanel != null) {
                        return itemsPanel;
                    }
                }
            }
            return null;
        }

        private object _panel;


        private void WrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The panel is looked up on every click rather than in the constructor, where the
            // template is not yet applied. If it is null, e.Source never matches.
            _panel = FindItemsPanel(_itemsControlRoomProcessors);
            // Only a click on blank panel space deselects. Clicks on processors have another
            // Source.
            if (e.Source == _panel)
            {
                ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();
            }
        }
    }
}
