/*
 * Code-behind for a processing block. It reports its width in grid units to its Block_VM and
 * routes mouse input into the processing workspace view model. MeasureOverride snaps the desired
 * width to whole grid units, with a minimum of 9, and stores that count. The first Loaded event
 * caches the DataContext as _blockVM and writes the width to it, and every SizeChanged writes it
 * again. Preview mouse-down updates the selection, double-click and the properties button open the
 * block's property view, and thumb drags move all selected items through the workspace. The
 * selection and drag handlers read _blockVM without a null check, so they depend on Loaded having
 * found a Block_VM.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for RoomCombineBlock.xaml
    /// </summary>
    public partial class RoomCombineBlock : UserControl
    {
        #region Constructor

        public RoomCombineBlock()
        {
            InitializeComponent();

            Loaded += ProcessingBlock_Loaded;
            SizeChanged += ProcessingBlock_SizeChanged;

            // The pointer cursor is applied to the properties button and to the block itself.
            CursorHelper.SetOnElement(ElsalixCursorType.Pointer, _imagebuttonProperties);
            CursorHelper.SetOnElement(ElsalixCursorType.Pointer, this);

            // We don't want our block to have drag/drop interaction in DSP mode. Having a dump cursor will let user know that this is not permitted.
            CursorHelper.SetOnElement(ElsalixCursorType.PresetEmpty, _borderPresetState);

            // Registered with handledEventsToo set to true, so double-clicks still reach this
            // handler when a child element has already marked the event handled.
            this.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProcessingBlock_MouseLeftButtonDown), true);

        }


        #endregion

        #region Data

        private Block_VM _blockVM;

        #endregion
        private double _widthInGridUnits;
        /// <summary>
        /// Loaded can be raised more than once, for example when the element is re-parented. This
        /// flag makes the DataContext capture run only on the first raise.
        /// </summary>
        private Boolean _loadedEventCalled = false;

        #region Event Methods

        private void ProcessingBlock_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }
            _loadedEventCalled = true;

            //--- Determine the width
            _blockVM = this.DataContext as Block_VM;
            if (_blockVM != null)
            {
                // The cast to int truncates any fractional grid units stored by MeasureOverride.
                _blockVM.Width = (int)_widthInGridUnits;

            }
        }

        private void ProcessingBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount of 2 means a double-click. Marking it handled stops the event from
            // routing further once the properties command has run.
            if (e.ClickCount == 2 && _blockVM != null)
            {
                showBlockProperties(_blockVM.PropertyVM);
                e.Handled = true;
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

            // Both the double-click and the properties button open properties through the same
            // workspace command, with the block's PropertyVM as its parameter.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowBlockProperties.Execute(propertyVM);
        }


        /// <summary>
        /// Re-pushes the cached grid-unit width after layout changes size, because MeasureOverride
        /// may have recomputed _widthInGridUnits.
        /// </summary>
        private void ProcessingBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_blockVM != null)
            {
                _blockVM.Width = (int)_widthInGridUnits;
            }
        }


        #endregion

        #region Event Methods

        /// <summary>
        /// Start, delta and stop calls go to the workspace view model in that order. Unselected
        /// blocks start nothing and so move nothing.
        /// </summary>
        private void ThumbDragBlock_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Should only drag if this item is selected.
            if (_blockVM.IsSelected)
            {
                // Change cursor temporarily to indicate dragging is taking place.
                CursorHelper.SetOnElement(ElsalixCursorType.Drag, _thumbDragBlock);
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartMovingSelectedItems();
            }
        }

        private void ThumbDragBlock_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Should only drag if this item is selected.
            if (_blockVM.IsSelected)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveSelectedItemsByDelta(e.HorizontalChange, e.VerticalChange);
            }
        }

        /// <summary>
        /// The cursor is restored even when the block is not selected, so a drag started on an
        /// unselected block never leaves a drag cursor behind.
        /// </summary>
        private void ThumbDragBlock_DragCompleted(Object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Return to default cursor once dragging is complete.
            CursorHelper.SetOnElement(ElsalixCursorType.Pointer, _thumbDragBlock);
            // Should only drag if this item is selected.
            if (_blockVM.IsSelected)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StopMovingSelectedItems();
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Runs in the preview phase, before children such as the drag thumb see the mouse. Ctrl or
        /// Shift toggles this block in the selection. A plain click selects only this block, but
        /// only if it is not already selected, so clicking one block of a group keeps the group
        /// selected for dragging.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Handle event handling for Selection
            base.OnPreviewMouseDown(e);

            // See if shift or ctrl key is pressed.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != ModifierKeys.None)
            {
                // Toggle selection for this item

                if (_blockVM.IsSelected)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_blockVM);
                }
                else
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_blockVM, true);
                }
            }
            else
            {
                // No exclusive modifier key is pressed, so treat this as a single selection.
                if (!_blockVM.IsSelected)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_blockVM);
                }
            }

            // Left unhandled so the thumb and buttons inside the block still receive the click
            // after selection is updated.
            e.Handled = false;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size desiredSize = base.MeasureOverride(constraint);

            // Rounds the content width to grid units with a minimum of 9. For example, content
            // measuring 6 units gives 9 and content measuring 12 gives 12. The count is stored for
            // Loaded and SizeChanged to push to the view model.
            _widthInGridUnits = Math.Max(ProcessingUtil.PixelsToGridUnits_Ceiling(desiredSize.Width), 9);
            // The reported width is the grid-unit count converted back to pixels, so the block's
            // width stays aligned to the grid.
            desiredSize.Width = ProcessingUtil.GridUnitsToPixels(_widthInGridUnits);

            return desiredSize;
        }

        #endregion
    }

}
