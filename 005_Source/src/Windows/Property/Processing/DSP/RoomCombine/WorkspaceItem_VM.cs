/*
 * Positions one item of the room-combine workspace in pixels, optionally backed by a Block model;
 * segments pass no block. Pixel values sync both ways: observers copy model X, Y, Width and Height
 * into the pixel properties, and the pixel setters write back to the block only when the values
 * differ, which stops the round trip from looping. X and Y writes are held back while the
 * workspace is moving items, and SendXPixelPosToModel and SendYPixelPosToModel push them
 * afterwards. Each pixel change rebuilds ItemSize, the rectangle used for overlap tests, and
 * selection state gates the remove command.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class WorkspaceItem_VM : ViewModelBase
    {
        #region Backing Store

        protected Block _block;
        private PropertyObserver<Block> _observerBlock;

        private double _xPixelPos;
        private double _yPixelPos;
        private double _widthPixel;
        private double _heightPixel;

        private UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;

        private RelayCommand _removeFromLayoutCommand;

        #endregion

        #region Constructors

        public WorkspaceItem_VM(Block block, RoomCombineWorkspace_VM roomCombineWorkspaceVM)
        {
            _block = block;
            // Assigned before the pixel setters run, because the X and Y setters read
            // WorkspaceMoveInProgress from it.
            RoomCombineWorkspaceVM = roomCombineWorkspaceVM;

            if (_block != null)
            {
                NameVM = new Name_VM(_block);

                // Values come from the block, so the setters find them equal to the model and
                // write nothing back; a value of 0 leaves the setter without effect since the
                // fields already hold 0.
                XPixelPos = _block.X;
                YPixelPos = _block.Y;
                WidthPixel = _block.Width;
                HeightPixel = _block.Height;

                //Observers
                _observerBlock =
                    new PropertyObserver<Block>(_block)
                        .RegisterHandler(n => n.X, n => XPixelPos = n.X)
                        .RegisterHandler(n => n.Y, n => YPixelPos = n.Y)
                        .RegisterHandler(n => n.Width, n => WidthPixel = n.Width)
                        .RegisterHandler(n => n.Height, n => HeightPixel = n.Height);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pushes a deferred X to the block; does nothing without a block or when the model already
        /// matches.
        /// </summary>
        public void SendXPixelPosToModel()
        {
            if (_block != null &&
                _xPixelPos != _block.X)
            {
                _block.X = _xPixelPos;
            }
        }

        public void SendYPixelPosToModel()
        {
            if (_block != null &&
                _yPixelPos != _block.Y)
            {
                _block.Y = _yPixelPos;
            }
        }

        #endregion

        #region Public Properties

        public RoomCombineWorkspace_VM RoomCombineWorkspaceVM { get; private set; }

        /// <summary>
        /// Rebuilt by updateItemSize on each pixel change; its setter raises no change
        /// notification.
        /// </summary>
        public Rect ItemSize { get; set; }

        public bool IsSelected
        {
            get
            {
                return
                    (_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY ||
                     _uiSelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY);
            }
        }

        public Name_VM NameVM { get; set; }

        public double XPixelPos
        {
            get { return _xPixelPos; }
            set
            {
                // Exact double comparison: only a different value stores, writes back, raises and
                // rebuilds ItemSize.
                if (value != _xPixelPos)
                {
                    _xPixelPos = value;
                    // Setting the _block.X property while the workspace is still moving
                    // items causes hidden walls to be enabled.
                    if (!RoomCombineWorkspaceVM.WorkspaceMoveInProgress &&
                        _block != null &&
                        _xPixelPos != _block.X)
                    {
                        _block.X = _xPixelPos;
                    }
                    RaisePropertyChanged("XPixelPos");
                    updateItemSize();
                }
            }
        }

        public double YPixelPos { 
            get { return _yPixelPos; }
            set
            {
                if (value != _yPixelPos)
                {
                    _yPixelPos = value;
                    // Setting the _block.Y property while the workspace is still moving
                    // items causes hidden walls to be enabled.
                    if (!RoomCombineWorkspaceVM.WorkspaceMoveInProgress &&
                        _block != null &&
                        _yPixelPos != _block.Y)
                    {
                        _block.Y = _yPixelPos;
                    }
                    RaisePropertyChanged("YPixelPos");
                    updateItemSize();
                }
            }
        }

        public double WidthPixel
        {
            get { return _widthPixel; }
            set
            {
                if (value != _widthPixel)
                {
                    _widthPixel = value;
                    // Width and height are written to the block even during a workspace move; only
                    // X and Y are deferred.
                    if (_block != null &&
                        _widthPixel != _block.Width)
                    {
                        _block.Width = _widthPixel;
                    }
                    RaisePropertyChanged("WidthPixel");
                    updateItemSize();
                }
            }
        }

        public double HeightPixel
        {
            get { return _heightPixel; }
            set
            {
                if (value != _heightPixel)
                {
                    _heightPixel = value;
                    if (_block != null &&
                        _heightPixel != _block.Height)
                    {
                        _block.Height = _heightPixel;
                    }
                    RaisePropertyChanged("HeightPixel");
                    updateItemSize();
                }
            }
        }

        public UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                // Always raises both notifications, since IsSelected is derived from this state.
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
                RaisePropertyChanged("IsSelected");
            }
        }

        #endregion

        #region Helpers

        private void updateItemSize()
        {
            try
            {
                // Rect throws ArgumentException for a negative width or height, e.g. a WidthPixel
                // of -5; the error is reported and ItemSize keeps its previous rectangle.
                ItemSize = new Rect(XPixelPos, YPixelPos, WidthPixel, HeightPixel);
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "WorkspaceItem_VM", "updateItemSize", string.Empty, ex, (OOPS.ACTION_REQUIRED | OOPS.SHOULD_NOT_OCCUR));
            }
        }

        #endregion

        #region Commands

        public ICommand RemoveFromLayout
        {
            get
            {
                // Created on first access and reused afterwards.
                return _removeFromLayoutCommand ?? (_removeFromLayoutCommand = new RelayCommand(doRemoveFromLayout, canRemoveFromLayout));
            }
        }

        private void doRemoveFromLayout()
        {
            // Removal is delegated to the workspace's RemoveSelectedItemsFromLayout rather than
            // handled for this item alone.
            RoomCombineWorkspaceVM.RemoveSelectedItemsFromLayout();
        }

        private bool canRemoveFromLayout()
        {
            // Allowed only while this item is selected, primary or secondary, and the workspace
            // layout is not locked.
            return (IsSelected && 
                   !RoomCombineWorkspaceVM.IsLayoutLocked);
        }

        #endregion
    }
}
