/*
 * A draggable entry in the processing palette whose enabled state decides its cursor: an enabled
 * entry shows the cursor for its Category, and a disabled one shows the normal arrow. Assigning
 * ConfigManager picks how enablement is tracked from the current Type. Distributed program bus
 * entries watch the config manager and its distributed program manager. Paging stations watch the
 * station collection. All other types stay enabled. Type must therefore be set before
 * ConfigManager, because the setter reads it only once. Dragging hands over this view model as the
 * data and raises a shared drag flag on the main view model, which EndDrag clears.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using GalaSoft.MvvmLight;
    using Elsalix.Rooster.Model;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.BridaNix.Utilities;
    using Elsalix.BridaNix.DnD;
    using Elsalix.VelveTia.MVVM;
    using Elsalix.VelveTia.Utilities;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    public class ProcessingPalette_HostProcessing_Block_VM : ViewModelBase, IDragSource
    {
        private string _name = string.Empty;
        /// <summary>
        /// Held in fields so that this object keeps a reference to the handlers registered in the
        /// ConfigManager setter; both are set to null for types that need no tracking.
        /// </summary>
        private PropertyObserver<ConfigManager> _observerConfigManager;
        private PropertyObserver<DistributedProgramManager> _observerDPManager;
        private bool _isEnabled = true;
        private ConfigManager _configManager;
        /// <summary>
        /// Write-only property; wiring happens here, so a later change to Type does not rewire the
        /// tracking.
        /// </summary>
        public ConfigManager ConfigManager
        {
            set
            {
                _configManager = value;
                if(_configManager != null)
                {
                    if(_type == BLOCK_TYPE.DIST_PROG_BUS)
                    {
                        // Evaluated once right away so the entry starts in the correct state
                        // instead of waiting for the first property change.
                        updateDPBEnableState();
                        // add observer to see if dpb gets added or removed
                        _observerConfigManager = new PropertyObserver<ConfigManager>(_configManager)
                            .RegisterHandler(n => n.IsDistributedProgramBusPresent, n => updateDPBEnableState());

                        // add observer to see if a dpb can be added
                        _observerDPManager = new PropertyObserver<DistributedProgramManager>(_configManager.distributedProgramManager)
                            .RegisterHandler(n => n.CanAddDPB, n => updateDPBEnableState());
                    }
                    else if(_type == BLOCK_TYPE.PAGING_STATION)
                    {
                        updatePagingStationEnableState();
                        // Every add or remove of a station re-checks the station limit.
                        _configManager.PagingManager.Stations.CollectionChanged += new NotifyCollectionChangedEventHandler(Stations_CollectionChanged);
                    }
                    else
                    {
                        // Other block types have no availability limit, so any tracking is dropped
                        // and the entry is enabled.
                        _observerConfigManager = null;
                        _observerDPManager = null;
                        IsEnabled = true;
                    }
                }
                else
                {
                    // Without a config manager nothing can restrict the entry, so it is enabled.
                    _observerConfigManager = null;
                    _observerDPManager = null;
                    IsEnabled = true;
                }
            }
        }

        private void Stations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updatePagingStationEnableState();
        }


        private BLOCK_CATEGORY _category;
        public BLOCK_CATEGORY Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
                RaisePropertyChanged("Category");
                // Assigning to CursorType only raises its change notification, because the cursor
                // depends on Category; the value assigned is ignored.
                CursorType = getBlockCursorType();
            }
        }

        private BLOCK_TYPE _type;
        public BLOCK_TYPE Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }

        public String Name
        {
            get
            {
                if(String.IsNullOrEmpty(_name))
                {
                    // Built on first read from the localized name format with the type name, then
                    // looked up again as a key and cached; setting Name to empty makes the next
                    // read rebuild it.
                    _name = SH.Get(SH.Format(SH.Get("String.Processing.Palette_Name_Format"), Type.ToString()));
                }
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        #region CursorType
        /// <summary>
        /// The getter always recomputes from IsEnabled and Category, and the setter ignores its
        /// value and only notifies bindings.
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get
            {
                return getBlockCursorType();
            }
            set
            {
                RaisePropertyChanged("CursorType");
            }
        }
        #endregion
        #region IsEnabled
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
                // The cursor depends on IsEnabled, so bindings to CursorType are told to refresh
                // too.
                RaisePropertyChanged("CursorType");
            }
        }
        #endregion
        #region getBlockCursorType
        /// <summary>
        /// Example: when enabled with FILTERS the result is BlockFilters, and when disabled it is
        /// NormalArrow whatever the category. A category missing from the switch also falls back to
        /// NormalArrow.
        /// </summary>
        private ElsalixCursorType getBlockCursorType()
        {
            ElsalixCursorType t = ElsalixCursorType.NormalArrow;
            {
                if (IsEnabled == true)
                {
                    switch (Category)
                    {
                        case BLOCK_CATEGORY.INPUT: t = ElsalixCursorType.BlockInput; break;
                        case BLOCK_CATEGORY.OUTPUT: t = ElsalixCursorType.BlockOutput; break;
                        case BLOCK_CATEGORY.DYNAMICS: t = ElsalixCursorType.BlockDynamics; break;
                        case BLOCK_CATEGORY.FILTERS: t = ElsalixCursorType.BlockFilters; break;
                        case BLOCK_CATEGORY.MISC: t = ElsalixCursorType.BlockMisc; break;
                        case BLOCK_CATEGORY.MIXERS: t = ElsalixCursorType.BlockMixers; break;
                        case BLOCK_CATEGORY.PAGING_ROOM_COMBINE: t = ElsalixCursorType.BlockPaging; break;
                        case BLOCK_CATEGORY.SELECTORS: t = ElsalixCursorType.BlockSelectors; break;
                        default: break;
                    }
                }
            }
            return t;
        }
        #endregion getBlockCursorType
        private void updatePagingStationEnableState()
        {
            if (_configManager == null)
            {
                return;
            }
            // At most 32 stations: with 31 stations the entry is enabled, and with 32 or more it
            // is disabled.
            IsEnabled = _configManager.PagingManager.Stations.Count < 32;
        }
        private void updateDPBEnableState()
        {
            // Reads _configManager without a null check, so this is only reached after the setter
            // has stored a non-null manager. Disabled when a bus already exists or the manager
            // reports that no bus can be added.
            if ((_configManager.IsDistributedProgramBusPresent == true) || (_configManager.distributedProgramManager.CanAddDPB == false))
            {
                IsEnabled = false;
            }
            else
            {
                IsEnabled = true;
            }
        }


        #region IDragSource Members
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // The data is this view model, and the fixed name lets drop targets recognise a
            // palette block drag.
            dragSourceInfo.Operation = DragDropOp.Move;
            dragSourceInfo.Name = "ProcessingPalette_DSPBlocks";
            dragSourceInfo.Data = this;
            VMLocator.MainStatic.IsDragInProgress = true;
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            VMLocator.MainStatic.IsDragInProgress = false;
        }

        #endregion
    }
}
