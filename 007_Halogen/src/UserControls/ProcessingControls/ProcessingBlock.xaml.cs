/*
 * Hosts one processing block in the workspace, bound once, on its first Loaded, to the Block_VM in
 * its DataContext. Layout snaps the block's width to whole grid units with a nine-unit minimum,
 * and that width is pushed into the view model on load and on every size change. Mouse input
 * drives selection through the workspace's SelectionManager. Double-clicks and the Properties
 * click handler open the block's property view, and a drag thumb moves all selected items through
 * the workspace view model. Two template selectors choose how input and output node groups are
 * drawn from each group's NodeGroupType.
 */
using GalaSoft.MvvmLight.Messaging;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for ProcessingBlock.xaml
    /// </summary>
    public partial class ProcessingBlock
    {
        /// <summary>
        /// Captured once from DataContext in the first Loaded; a later DataContext change is not
        /// picked up.
        /// </summary>
        private Block_VM _blockVM;
        /// <summary>
        /// Width in grid units set by MeasureOverride and read by the Loaded and SizeChanged
        /// handlers.
        /// </summary>
        private double _widthInGridUnits;
        /// <summary>
        /// Loaded can be raised again when the element re-enters the visual tree; this flag limits
        /// setup to the first time.
        /// </summary>
        private bool _loadedEventCalled;

        #region Ctor

        public ProcessingBlock()
            : base()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ProcessingBlock_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(ProcessingBlock_SizeChanged);
            // Registered with handledEventsToo set to true so double-clicks still reach the
            // handler when a child element has already marked the press handled.
            AddHandler(ProcessingBlock.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProcessingBlock_MouseLeftButtonDown), true);
        }

        #endregion

        #region Event Handlers

        private void ProcessingBlock_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;
            _blockVM = this.DataContext as Block_VM;

            // Loaded fires after the first layout pass, so _widthInGridUnits already holds the
            // measured width here.
            if (_blockVM != null)
            {
                CursorHelper.SetOnElement(getBlockCursorType(), _imagebuttonProperties);
                CursorHelper.SetOnElement(getBlockCursorType(), this);
                CursorHelper.SetOnElement(ElsalixCursorType.BlockPresets, _borderPresetState);

                _blockVM.Width = (int)_widthInGridUnits;

                // Input blocks show the channel list in column 1 in place of the input nodes;
                // output blocks show it in column 2 in place of the output nodes. Other categories
                // keep the default layout.
                if (_blockVM.Category == BLOCK_CATEGORY.INPUT)
                {
                    Grid.SetColumn(_itemscontrolChannels, 1);
                    _itemscontrolInputNodes.Visibility = Visibility.Hidden;
                    _itemscontrolChannels.Visibility = Visibility.Visible;
                }
                else if (_blockVM.Category == BLOCK_CATEGORY.OUTPUT)
                {
                    Grid.SetColumn(_itemscontrolChannels, 2);
                    _itemscontrolOutputNodes.Visibility = Visibility.Hidden;
                    _itemscontrolChannels.Visibility = Visibility.Visible;
                }
            }
        }

        private void ProcessingBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double press opens properties; marking it handled keeps it from bubbling
            // further.
            if (e.ClickCount == 2)
            {
                if (_blockVM != null)
                {
                    showBlockProperties(_blockVM.PropertyVM);
                    e.Handled = true;
                }
            }
        }

        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            if (_blockVM != null)
            {
                showBlockProperties(_blockVM.PropertyVM);
            }
        }

        private void showBlockProperties(BaseDSPBlockProperty_VM propertyVM)
        {
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowBlockProperties.Execute(propertyVM);
        }

        private void ThumbDragBlock_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Dragging an unselected block does nothing, so a thumb drag moves the block only as
            // part of the current selection.
            if (_blockVM.IsSelected)
            {
                CursorHelper.SetOnElement(ElsalixCursorType.DragMove, _thumbDragBlock);
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartMovingSelectedItems();
            }
        }

        private void ThumbDragBlock_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_blockVM.IsSelected)
            {
                // The new Margin is based on displacement (e.HorizontalChange, e.VerticalChange) from the DragStarted (click on thumb)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveSelectedItemsByDelta(e.HorizontalChange, e.VerticalChange);
            }
        }

        private void ThumbDragBlock_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The block cursor is restored whether or not the drag moved anything; DragStarted
            // switched to DragMove only for selected blocks.
            CursorHelper.SetOnElement(getBlockCursorType(), _thumbDragBlock);

            if (_blockVM.IsSelected)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StopMovingSelectedItems();
            }
        }

        private void ProcessingBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_blockVM != null)
            {
                // MeasureOverride runs before the size changes, so this sends the freshly snapped
                // width; the cast to int drops any fraction.
                _blockVM.Width = (int)_widthInGridUnits;
            }
        }

        #endregion

        #region Overrides

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Base handling runs before any selection change.
            base.OnPreviewMouseDown(e);       // To let the relevant controls in this Block to get the MouseDown event.

            // Ctrl or Shift toggles this block in the selection; without them a click selects it.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                if (_blockVM.IsSelected)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_blockVM);
                }
                else
                {
                    // Whether the block sits inside another block sets the second AddToSelection
                    // argument: false when it does, true otherwise.
                    if (_blockVM.IsBlockInBlock)
                    {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_blockVM, false);
                    }
                    else
                    {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_blockVM, true);
                    }
                }
            }
            else
            {
                // SelectItem is skipped when the block is already selected, so the current
                // selection is left as it is.
                if (!_blockVM.IsSelected)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_blockVM);
                }
            }


            e.Handled = false;      // To let the standard UI framework handle this MouseDown event (Drag-Drop works only if this event is unhanded)
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var result = base.MeasureOverride(constraint);
            // The base desired width is rounded up to whole grid units and held to at least 9; for
            // example, a width that rounds up to 5 units becomes 9, while one that rounds up to 12
            // stays 12.
            _widthInGridUnits = Math.Max(ProcessingUtil.PixelsToGridUnits_Ceiling(result.Width), 9.0);     // 9.0 - Minimum width of a block
            // Only the width is snapped; the height from the base measure passes through
            // unchanged.
            result.Width = ProcessingUtil.GridUnitsToPixels(_widthInGridUnits);
            return result;
        }
        #endregion

        #region Local/Private Methods

        private ElsalixCursorType getBlockCursorType()
        {
            // BlockGeneral is the fallback when there is no view model or the category (for
            // example DEFAULT) has no case below.
            ElsalixCursorType blockCursorType = ElsalixCursorType.BlockGeneral;

            if (_blockVM != null)
            {
                switch (_blockVM.Category)
                {
                    case BLOCK_CATEGORY.INPUT:
                        blockCursorType = ElsalixCursorType.BlockInput;
                        break;
                    case BLOCK_CATEGORY.OUTPUT:
                        blockCursorType = ElsalixCursorType.BlockOutput;
                        break;
                    case BLOCK_CATEGORY.DYNAMICS:
                        blockCursorType = ElsalixCursorType.BlockDynamics;
                        break;
                    case BLOCK_CATEGORY.FILTERS:
                        blockCursorType = ElsalixCursorType.BlockFilters;
                        break;
                    case BLOCK_CATEGORY.MISC:
                        blockCursorType = ElsalixCursorType.BlockMisc;
                        break;
                    case BLOCK_CATEGORY.MIXERS:
                        blockCursorType = ElsalixCursorType.BlockMixers;
                        break;
                    case BLOCK_CATEGORY.PAGING_ROOM_COMBINE:
                        blockCursorType = ElsalixCursorType.BlockPagingRoomCombine;
                        break;
                    case BLOCK_CATEGORY.SELECTORS:
                        blockCursorType = ElsalixCursorType.BlockSelectors;
                        break;
                }
            }

            return blockCursorType;
        }
        #endregion
    }

    /// <summary>
    /// The NodeGroup_VM contains ItemsSource collection = NodeGroupChannels_VM ObservableCollection<NodeGroupChannel_VM>
    /// This class (DataTemplateSelector) helps us to select the appropriate DataTemplate (InputDistributedProgramBus OR InputNormalNodes)
    /// based on the NodeGroup Type (enum value)
    /// </summary>
    public class InputsTemplateSelector : DataTemplateSelector
    {
        #region Properties

        private DataTemplate _normalNodesTemplate;
        public DataTemplate NormalNodesTemplate
        {
            get { return _normalNodesTemplate; }
            set { _normalNodesTemplate = value; }
        }

        private DataTemplate _distributedProgramBusTemplate;
        public DataTemplate DistributedProgramBusTemplate
        {
            get { return _distributedProgramBusTemplate; }
            set { _distributedProgramBusTemplate = value; }
        }

        private DataTemplate _cascadeInputTemplate;
        public DataTemplate CascadeInputTemplate
        {
            get { return _cascadeInputTemplate; }
            set { _cascadeInputTemplate = value; }
        }

        private DataTemplate _emptyTemplate;
        public DataTemplate EmptyTemplate
        {
            get { return _emptyTemplate; }
            set { _emptyTemplate = value; }
        } 
        #endregion

        #region Overrides

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not a NodeGroup_VM, including null, gets EmptyTemplate.
            DataTemplate outputTemplate = _emptyTemplate;
            NodeGroup_VM nodeGroup = item as NodeGroup_VM;
            
            if (nodeGroup != null)
            {
                // Each template property is returned as set; one left unset yields null for its
                // case.
                if (nodeGroup.NodeGroupType == NODE_GROUP_TYPE.DISTRIBUTED_PROGRAMBUS)
                {
                    outputTemplate = _distributedProgramBusTemplate;
                }
                else if (nodeGroup.NodeGroupType == NODE_GROUP_TYPE.CASCADE)
                {
                    outputTemplate = _cascadeInputTemplate;
                }
                else
                {
                    // Every node group type other than DISTRIBUTED_PROGRAMBUS and CASCADE uses the
                    // normal template.
                    outputTemplate = _normalNodesTemplate;
                }
            }
            return outputTemplate;
        }
        #endregion
    }

    /// <summary>
    /// The NodeGroup_VM contains ItemsSource collection = NodeGroupChannels_VM ObservableCollection<NodeGroupChannel_VM>
    /// This class (DataTemplateSelector) helps us to select the appropriate DataTemplate (OutputDistributedProgramBus OR OutputNormalNodes)
    /// based on the NodeGroup Type (enum value)
    /// </summary>
    public class OutputsTemplateSelector : DataTemplateSelector
    {
        #region Properties

        private DataTemplate _normalNodesTemplate;
        public DataTemplate NormalNodesTemplate
        {
            get { return _normalNodesTemplate; }
            set { _normalNodesTemplate = value; }
        }

        private DataTemplate _distributedProgramBusTemplate;
        public DataTemplate DistributedProgramBusTemplate
        {
            get { return _distributedProgramBusTemplate; }
            set { _distributedProgramBusTemplate = value; }
        }

        private DataTemplate _emptyTemplate;
        public DataTemplate EmptyTemplate
        {
            get { return _emptyTemplate; }
            set { _emptyTemplate = value; }
        } 
        #endregion

        #region Overrides

        /// <summary>
        /// Same selection as InputsTemplateSelector but with no cascade case: CASCADE groups, like
        /// every type other than DISTRIBUTED_PROGRAMBUS, get NormalNodesTemplate, and null or
        /// non-NodeGroup_VM items get EmptyTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate outputTemplate = _emptyTemplate;
            NodeGroup_VM nodeGroup = item as NodeGroup_VM;

            if (nodeGroup != null)
            {
                if (nodeGroup.NodeGroupType == NODE_GROUP_TYPE.DISTRIBUTED_PROGRAMBUS)
                {
                    outputTemplate = _distributedProgramBusTemplate;
                }
                else
                {
                    outputTemplate = _normalNodesTemplate;
                }
            }
            return outputTemplate;
        }
        #endregion
    }
}
