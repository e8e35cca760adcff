/*
 * Keeps the on-screen processing canvas in step with the configuration's block and wire lists. It
 * maintains ProcessingItems, one view-model per visible block or wire, by handling their
 * collection-change events, and keeps block entries ahead of wire entries. User actions flow back
 * to the model: dragging, copy/paste through the clipboard, rubber-band wiring, and drops from the
 * processing palettes create, move or delete model objects. Those model changes then return
 * through the list handlers to update the canvas. Commands send messenger payloads that open
 * property and operation windows. The selection manager's change events re-evaluate the cut, copy,
 * paste and delete button states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.Serialization.Formatters.Binary;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Enums;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.General;
using Elsalix.Rooster.ViewModel.Constants;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public class ProcessingWorkspace_VM : ViewModelBase, Elsalix.BridaNix.DnD.IDropTarget
    {
        #region Commands

        /// <summary>
        /// Each Show* command is built lazily on first read of its property and reused afterwards.
        /// Its handler fills a MessagingPayload and sends it on a messenger with a string token
        /// that names the window. Whatever registered for that token opens the window; a token
        /// typed differently here would reach no one.
        /// </summary>
        private RelayCommand<BaseProperty_VM> _showBlockPropertiesCommand;
        public ICommand ShowBlockProperties
        {
            get 
            {
                if (_showBlockPropertiesCommand == null) { _showBlockPropertiesCommand = new RelayCommand<BaseProperty_VM>(doShowBlockProperties); } 
                return _showBlockPropertiesCommand; 
            }
        }

        /// <summary>
        /// The property view-model passed as the command parameter becomes the window's DataContext
        /// unchanged, so the block window binds directly to that object.
        /// </summary>
        void doShowBlockProperties(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload(); 
            winMessage.DataContext = basePropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "DSPBlock Window");
        }

        private RelayCommand<BaseProperty_VM> _showSelectedBlocksPropertiesCommand;
        public ICommand ShowSelectedBlocksProperties
        {
            get
            {
                if (_showSelectedBlocksPropertiesCommand == null) { _showSelectedBlocksPropertiesCommand = new RelayCommand<BaseProperty_VM>(doShowSelectedBlocksProperties); }
                return _showSelectedBlocksPropertiesCommand;
            }
        }

        /// <summary>
        /// Opens one block window per selected Block_VM, but the counter advances for every
        /// selected item, not only blocks. The limit therefore applies to the first 25 items in
        /// selection order. For example, with 10 wires followed by 30 blocks selected, only 15
        /// block windows open.
        /// </summary>
        void doShowSelectedBlocksProperties(BaseProperty_VM basePropertyVM)
        {
            int count = 0;
            foreach (BaseProcessingItem_VM processing_VM in SelectionManager.CurrentSelection)
            {
                if (count >= 25) { break; }
                else if (processing_VM is Block_VM)
                {
                    MessagingPayload winMessage = new MessagingPayload();
                    winMessage.DataContext = (processing_VM as Block_VM).PropertyVM;
                    VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "DSPBlock Window");
                }
                count++;
            }
        }

        private RelayCommand<BaseProperty_VM> _showHardwareControlPropertiesCommand;
        public ICommand ShowHardwareControlProperties
        {
            get 
            {
                if (_showHardwareControlPropertiesCommand == null) { _showHardwareControlPropertiesCommand = new RelayCommand<BaseProperty_VM>(doShowHardwareControlProperties); } 
                return _showHardwareControlPropertiesCommand; 
            }
        }

        void doShowHardwareControlProperties(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload(); 
            winMessage.DataContext = basePropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Hardware Control Window");
        }

        private RelayCommand<BaseProperty_VM> _showAllPresetsWindowCommand;
        public ICommand ShowAllPresetsWindow
        {
            get
            {
                if (_showAllPresetsWindowCommand == null) { _showAllPresetsWindowCommand = new RelayCommand<BaseProperty_VM>(doShowAllPresetsWindow); }
                return _showAllPresetsWindowCommand;
            }
        }

        /// <summary>
        /// An explicit parameter wins. With no parameter (null), the workspace's own All Presets
        /// view-model, built in the constructor, is shown instead.
        /// </summary>
        void doShowAllPresetsWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = basePropertyVM ?? AllPresetsWindowVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "All Presets Window");
        }

        private RelayCommand<BaseProperty_VM> _showPresetWindowCommand;
        public ICommand ShowPresetWindow
        {
            get
            {
                if (_showPresetWindowCommand == null) { _showPresetWindowCommand = new RelayCommand<BaseProperty_VM>(doShowPresetWindow); }
                return _showPresetWindowCommand;
            }
        }

        void doShowPresetWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = basePropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Individual Preset Window");
        }

        private RelayCommand<BaseProperty_VM> _showPresetReferencesWindowCommand;
        public ICommand ShowPresetReferencesWindow
        {
            get
            {
                if (_showPresetReferencesWindowCommand == null) { _showPresetReferencesWindowCommand = new RelayCommand<BaseProperty_VM>(doShowPresetReferencesWindow); }
                return _showPresetReferencesWindowCommand;
            }
        }

        /// <summary>
        /// The parameter must be a PresetReferencesProperty_VM; the direct cast throws for any
        /// other type. When the view-model holds no preset references, no window is opened at all.
        /// </summary>
        void doShowPresetReferencesWindow(BaseProperty_VM basePropertyVM)
        {
            PresetReferencesProperty_VM presetRefs_VM = (PresetReferencesProperty_VM)basePropertyVM;
            if (presetRefs_VM.PresetReferenceVMs.Count == 0) { return; }
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = basePropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Preset References Window");
        }

        private RelayCommand<BaseProperty_VM> _showAllLinksWindowCommand;
        public ICommand ShowAllLinksWindow
        {
            get
            {
                if (_showAllLinksWindowCommand == null) { _showAllLinksWindowCommand = new RelayCommand<BaseProperty_VM>(doShowAllLinksWindow); }
                return _showAllLinksWindowCommand;
            }
        }

        /// <summary>
        /// The parameter is ignored; the shared AllLinksWindowVM created in the constructor is
        /// always the DataContext, so every open of this window shows the same instance.
        /// </summary>
        void doShowAllLinksWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = AllLinksWindowVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "All Links Window");
        }

        private RelayCommand<BaseProperty_VM> _showLinkWindowCommand;
        public ICommand ShowLinkWindow
        {
            get
            {
                if (_showLinkWindowCommand == null) { _showLinkWindowCommand = new RelayCommand<BaseProperty_VM>(doShowLinkWindow); }
                return _showLinkWindowCommand;
            }
        }

        /// <summary>
        /// Picks the messenger token from the runtime type of the link property view-model. The
        /// four link kinds each have their own window token.
        /// </summary>
        void doShowLinkWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = basePropertyVM;
            string messagingGroup=string.Empty;
            if (basePropertyVM is LevelLinkProperty_VM) { messagingGroup = "Level Link Window"; }
            else if (basePropertyVM is BooleanLinkProperty_VM) { messagingGroup = "Boolean Link Window"; }
            else if (basePropertyVM is CommandLinkProperty_VM) { messagingGroup = "Command Link Window"; }
            else if (basePropertyVM is SelectorLinkProperty_VM) { messagingGroup = "Selector Link Window"; }

            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, messagingGroup);
        }

  
        private RelayCommand<LinkSourceTarget> _showCreateLinkWindowCommand;
        public ICommand ShowCreateLinkWindow
        {
            get
            {
                if (_showCreateLinkWindowCommand == null) { _showCreateLinkWindowCommand = new RelayCommand<LinkSourceTarget>(doShowCreateLinkWindow); }
                return _showCreateLinkWindowCommand;
            }
        }

        /// <summary>
        /// Unlike the property windows, each invocation builds a fresh CreateLinkWindow_VM around
        /// the link manager and the given source/target. That view-model is sent on the operation
        /// messenger rather than the property messenger.
        /// </summary>
        void doShowCreateLinkWindow(LinkSourceTarget linkSourceTarget)
        {
            OperationViewModelBase createLinkVM = new CreateLinkWindow_VM(_linkManager, linkSourceTarget);
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = createLinkVM;
            VMLocator.MainStatic.OperationWinMessenger.Send<MessagingPayload>(winMessage, "Create Link Window");
        }

        private RelayCommand<BaseProperty_VM> _showLinkReferencesWindowCommand;
        public ICommand ShowLinkReferencesWindow
        {
            get
            {
                if (_showLinkReferencesWindowCommand == null) { _showLinkReferencesWindowCommand = new RelayCommand<BaseProperty_VM>(doShowLinkReferencesWindow); }
                return _showLinkReferencesWindowCommand;
            }
        }

        /// <summary>
        /// Chooses by reference count. No references opens nothing. Exactly one reference skips the
        /// list and shows that link's own property dialog through ShowPropertyDialog. Two or more
        /// open the Link References list window.
        /// </summary>
        void doShowLinkReferencesWindow(BaseProperty_VM basePropertyVM)
        {
            LinkReferencesProperty_VM linkRefs_VM = (LinkReferencesProperty_VM)basePropertyVM;
            if (linkRefs_VM.LinkRefVMs.ItemVMs.Count == 0) { return; }
            else if (linkRefs_VM.LinkRefVMs.ItemVMs.Count == 1)
            {
                // Executing the command object runs doShowPropertyDialog with the referenced Link,
                // which takes the Link branch.
                ShowPropertyDialog.Execute(((LinkReference_VM)linkRefs_VM.LinkRefVMs.ItemVMs[0]).Link);
            }
            else
            {
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.DataContext = basePropertyVM;
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Link References Window");
            }
        }

        private RelayCommand<object> _showPropertyDialogCommand;
        public ICommand ShowPropertyDialog
        {
            get 
            {
                if (_showPropertyDialogCommand == null) { _showPropertyDialogCommand = new RelayCommand<object>(doShowPropertyDialog); } 
                return _showPropertyDialogCommand; 
            }
        }

        /// <summary>
        /// Sends the owning object in Parameter on the UI messenger rather than as a DataContext;
        /// the receiver finds the matching window. Parameter, ControlParameter and PresetParameter
        /// are first mapped to their parent Block, Control or Preset, so clicking a parameter opens
        /// its owner's dialog. Type tests run in order, and the first match wins. An object that
        /// matches none of the listed types is ignored with no message sent.
        /// </summary>
        void doShowPropertyDialog(object modelObject)
        {
            if (modelObject is Parameter)
            {
                // show the property dialog of the Block which has the associated Parameter object
                Block blockToShow = ((Parameter)modelObject).ParentBlock;
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = blockToShow;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Block Properties");
            }
            else if (modelObject is ControlParameter)
            {
                // show the property dialog of the ControlItem which has the associated ControlParameter object
                Control controlToShow = ((ControlParameter)modelObject).ParentControl;
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = controlToShow;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show ControlItem Properties");
            }
            else if (modelObject is PresetParameter)
            {
                // show the property dialog of the Preset which has the associated PresetParameter object
                Preset presetToShow = ((PresetParameter)modelObject).ParentPreset;
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = presetToShow;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Preset Properties");
            }
            else if (modelObject is PresetSelectorParameter)
            {
                // show the property dialog of the Preset in the All Presets window -- the selector preset cannot be opened individually
                MessagingPayload winMessage = new MessagingPayload();
                // The selector parameter itself travels in the payload, not a parent preset, so
                // the receiver can locate it inside the All Presets dialog.
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Selector Preset in All Presets Property Dialog");
            }
            else if (modelObject is Preset)
            {
                // show the property dialog of the Preset
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Preset Properties");
            }
            else if (modelObject is Link)
            {
                // show the property dialog of the Link
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Link Properties");
            }
            else if (modelObject is Block)
            {
                // show the property dialog of the Block
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Block Properties");
            }
            else if (modelObject is Control)
            {
                // show the property dialog of the Control
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show ControlItem Properties");
            }
            else if (modelObject is PagingStation)
            {
                // show the property dialog of the PagingStation
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Paging Station Properties");
            }
            else if (modelObject is PagingZone)
            {
                // show the property dialog of the PagingZone
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = modelObject;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Show Paging Zone Properties");
            }
        }

        private RelayCommand<BaseProperty_VM> _showPagingManagerWindowCommand;
        public ICommand ShowPagingManagerWindow
        {
            get
            {
                if (_showPagingManagerWindowCommand == null) { _showPagingManagerWindowCommand = new RelayCommand<BaseProperty_VM>(doShowPagingManagerWindow); }
                return _showPagingManagerWindowCommand;
            }
        }

        /// <summary>
        /// The parameter is ignored. PagingManagerPropertyVM is only assigned in
        /// Framework_OnConfigOpened, so before any configuration has been opened the payload's
        /// DataContext is null.
        /// </summary>
        void doShowPagingManagerWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = PagingManagerPropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Paging Manager Window");
        }

        private RelayCommand<BaseProperty_VM> _showResourcesWindowCommand;
        public ICommand ShowResourcesWindow
        {
            get
            {
                if (_showResourcesWindowCommand == null) { _showResourcesWindowCommand = new RelayCommand<BaseProperty_VM>(doShowResourcesWindow); }
                return _showResourcesWindowCommand;
            }
        }

        /// <summary>
        /// Reading ResourceUsageWindowVM creates it on first use, so the resource window view-model
        /// is only built when this command first runs.
        /// </summary>
        void doShowResourcesWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = ResourceUsageWindowVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Resources Window");
        }

        private RelayCommand<BaseProperty_VM> _showMetersWindowCommand;
        public ICommand ShowMetersWindow
        {
            get
            {
                if (_showMetersWindowCommand == null) { _showMetersWindowCommand = new RelayCommand<BaseProperty_VM>(doShowMetersWindow); }
                return _showMetersWindowCommand;
            }
        }

        void doShowMetersWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = MetersWindowVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Meters Window");
        }

        private RelayCommand<BaseProperty_VM> _showRulesCheckWindowCommand;
        public ICommand ShowRulesCheckWindow
        {
            get
            {
                if (_showRulesCheckWindowCommand == null) { _showRulesCheckWindowCommand = new RelayCommand<BaseProperty_VM>(doShowRulesCheckWindow); }
                return _showRulesCheckWindowCommand;
            }
        }

        void doShowRulesCheckWindow(BaseProperty_VM basePropertyVM)
        {
            MessagingPayload winMessage = new MessagingPayload();
            winMessage.DataContext = RulesCheckWindowVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Rules Check Window");
        }


        private RelayCommand _saveBaselineCommand;
        public ICommand SaveBaseline
        {
            get
            {
                if (_saveBaselineCommand == null) { _saveBaselineCommand = new RelayCommand(doSaveBaseline); }
                return _saveBaselineCommand;
            }
        }

        /// <summary>
        /// The save-success flag on the main view-model is set to true before the baseline preset
        /// refreshes all of its blocks. Any exception from the update is routed to GH.Oops with
        /// debug display instead of propagating to the command source.
        /// </summary>
        void doSaveBaseline()
        {
            try
            {
                VMLocator.MainStatic.IsSaveBaselineSuccessful = true;
                _presetManager.BaselinePreset.UpdateAllPresetBlocks();
            }
            catch (Exception ex)
            {
                GH.Oops("Model", "Preset", "UpdateAllPresetBlocks", "", ex, OOPS.ShowDebugMessage);
            }
        }

        private RelayCommand _saveBlocksToBaselineCommand;
        public ICommand SaveBlocksToBaseline
        {
            get
            {
                if (_saveBlocksToBaselineCommand == null) { _saveBlocksToBaselineCommand = new RelayCommand(doSaveBlocksToBaseline); }
                return _saveBlocksToBaselineCommand;
            }
        }

        /// <summary>
        /// Gathers the model Block of each selected Block_VM, skipping wires and other item types.
        /// It then asks the baseline preset to update only those blocks, passing null for the
        /// remaining three arguments. An empty selection still calls the update, with an empty
        /// list.
        /// </summary>
        void doSaveBlocksToBaseline()
        {
            try
            {
                BlockList blockList = new BlockList();

                if (blockList != null)
                {
                    foreach (BaseProcessingItem_VM processing_VM in SelectionManager.CurrentSelection)
                    {
                        if (processing_VM is Block_VM)
                        {
                            blockList.Add((processing_VM as Block_VM).Block);
                        }
                    }
                    _presetManager.BaselinePreset.UpdatePresetBlocks(blockList, null, null, null);
                }
            }
            catch (Exception ex)
            {
                GH.Oops("Model", "Preset", "UpdateAllPresetBlocks", "", ex, OOPS.ShowDebugMessage);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. ProcessingItems must exist before populateBlocksAndWires fills it
        /// from the model. The list-change handlers are attached only after that initial fill, so
        /// existing blocks and wires are not added twice. The selection manager is created after
        /// the fill, which works because the initial fill passes selectBlock and selectWire as
        /// false and so never touches the selection.
        /// </summary>
        public ProcessingWorkspace_VM(Framework_VM frameworkVM, ConfigManager configManager)
        {
            _gridUnits = ProcessingUtil.GetGridUnits();
            _gridUnits_Half = ProcessingUtil.GetGridUnits_Half();
            _wiringStartPoint = new Point(0, 0);

            _configManager = configManager;
            _wireList = configManager.Wires;
            _blockList = configManager.Blocks;
            _dspManager = configManager.DSPManager;
            _linkManager = configManager.LinkManager;
            _presetManager = configManager.PresetManager;
            _pagingManager = configManager.PagingManager;

            ProcessingItems = new ObservableCollection<BaseProcessingItem_VM>();
            ProcessingDropTargetVM = new ProcessingDropTarget_VM();

            // Drag offsets start at one grid unit on each axis; DragOver and Drop subtract them
            // from the mouse position before snapping it to the grid.
            _xDragOffset = _gridUnits;
            _yDragOffset = _gridUnits;

            // make the window VMs for the Presets
            _allPresetsWindowVM = new AllPresetsProperty_VM(frameworkVM, _presetManager, null);

            // make the window VM for All Links
            _allLinksWindowVM = new AllLinksProperty_VM(_linkManager);

            // build the ProcessingItem_VM collection
            populateBlocksAndWires();

            // register for changes to the WireList and BlockList
            _wireList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(onWireListChanged);
            _blockList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(onBlockListChanged);

            // create the manager VMs
            NavigationManagerVM = new NavigationManager_VM();
            NavigationManagerVM.ParentName = "Processing Workspace";

            SelectionManager = new ProcessingSelectionManager();

            // register to listen for selections
            SelectionManager.CurrentSelection.CollectionChanged += new NotifyCollectionChangedEventHandler(onSelectionsChanged);

            // clear the states for the toolbar buttons
            IsCutEnabled = false;
            IsCopyEnabled = false;
            IsPasteEnabled = false;
            IsDeleteEnabled = false;

            // register for event notifications from the framework
            frameworkVM.OnConfigClosed += new Framework_VM.ConfigChangedHandler(Framework_OnConfigClosed);
            frameworkVM.OnConfigOpened += new Framework_VM.ConfigChangedHandler(Framework_OnConfigOpened);

            // Watches the distributed program manager's CanRemoveDPB property. When it changes,
            // the Delete state is re-evaluated. The observer is kept in a readonly field so the
            // registration stays alive with this view-model.
            _observer = new PropertyObserver<DistributedProgramManager>(_configManager.distributedProgramManager)
                   .RegisterHandler(n => n.CanRemoveDPB, n =>
                    {
                        IsDeleteEnabled = isDeleteAvailable();
                    });
        }

        #endregion

        #region Properties

        // manager viewmodels
        public NavigationManager_VM NavigationManagerVM { get; set; }
        public ProcessingSelectionManager SelectionManager { get; set; }
        public ProcessingDropTarget_VM ProcessingDropTargetVM { get; set; }

        private AllPresetsProperty_VM _allPresetsWindowVM;
        public AllPresetsProperty_VM AllPresetsWindowVM
        {
            get { return _allPresetsWindowVM; }
        }

        private AllLinksProperty_VM _allLinksWindowVM;
        public AllLinksProperty_VM AllLinksWindowVM
        {
            get { return _allLinksWindowVM; }
        }

        private PagingManagerProperty_VM _pagingManagerPropertyVM;
        public PagingManagerProperty_VM PagingManagerPropertyVM
        {
            get { return _pagingManagerPropertyVM; }
        }

        /// <summary>
        /// Built on first read around the DSP manager and cached afterwards; the meters and
        /// rules-check view-models below follow the same lazy pattern.
        /// </summary>
        private ResourceUsageWindow_VM _resourceUsageWindowVM;
        public ResourceUsageWindow_VM ResourceUsageWindowVM
        {
            get 
            {
                if (_resourceUsageWindowVM == null)
                {
                    _resourceUsageWindowVM = new ResourceUsageWindow_VM(_dspManager);
                }
                return _resourceUsageWindowVM;
            }
        }

        private MetersWindow_VM _metersWindowVM;
        public MetersWindow_VM MetersWindowVM
        {
            get
            {
                if (_metersWindowVM == null)
                {
                    _metersWindowVM = new MetersWindow_VM();
                }
                return _metersWindowVM;
            }
        }

        private RulesCheckWindow_VM _rulesCheckWindowVM;
        public RulesCheckWindow_VM RulesCheckWindowVM
        {
            get
            {
                if (_rulesCheckWindowVM == null)
                {
                    _rulesCheckWindowVM = new RulesCheckWindow_VM();
                }
                return _rulesCheckWindowVM;
            }
        }

        // collections of VM objects
        public ObservableCollection<BaseProcessingItem_VM> ProcessingItems { get; private set; }

        // states
        private bool _isCutEnabled;
        /// <summary>
        /// Each toolbar-state setter raises PropertyChanged and then asks WPF's CommandManager to
        /// re-query CanExecute, marshalled to the UI thread. Setters can be reached from selection
        /// events raised on other threads.
        /// </summary>
        public bool IsCutEnabled
        {
            get { return _isCutEnabled; }
            set
            {
                _isCutEnabled = value;
                RaisePropertyChanged("IsCutEnabled");
                WPFThreadingHelper.InvokeIfRequired(delegate()
                {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private bool _isCopyEnabled;
        public bool IsCopyEnabled
        {
            get { return _isCopyEnabled; }
            set
            {
                _isCopyEnabled = value;
                RaisePropertyChanged("IsCopyEnabled");
                WPFThreadingHelper.InvokeIfRequired(delegate()
                {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private bool _isPasteEnabled;
        public bool IsPasteEnabled
        {
            get { return _isPasteEnabled; }
            set
            {
                _isPasteEnabled = value;
                RaisePropertyChanged("IsPasteEnabled");
                WPFThreadingHelper.InvokeIfRequired(delegate()
                {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private bool _isDeleteEnabled;
        public bool IsDeleteEnabled
        {
            get { return _isDeleteEnabled; }
            set
            {
                _isDeleteEnabled = value;
                RaisePropertyChanged("IsDeleteEnabled");
                WPFThreadingHelper.InvokeIfRequired(delegate()
                {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private bool _isInWireMode;
        public bool IsInWireMode
        {
            get { return _isInWireMode; }
            set
            {
                _isInWireMode = value;
                RaisePropertyChanged("IsInWireMode");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recomputes all four edit-button states from the current selection and clipboard. It runs
        /// on every selection change, after Copy, and from any outside caller.
        /// </summary>
        public void UpdateCommandAvailability()
        {
            IsCutEnabled = isCutAvailable();
            IsCopyEnabled = isCopyAvailable();
            IsPasteEnabled = isPasteAvailable();
            IsDeleteEnabled = isDeleteAvailable();
        }

        /// <summary>
        /// Records an anchor for a drag: the first selected item and its pixel position at drag
        /// start. StopMovingSelectedItems later measures the whole move from this anchor. With no
        /// selection nothing is recorded, and the later stop call does nothing.
        /// </summary>
        public void StartMovingSelectedItems()
        {
            if (SelectionManager.HasSelections)
            {
                _movingProcessingItemVM = SelectionManager.CurrentSelection[0];
                _itemStartX_PU = _movingProcessingItemVM.XPixelPos;
                _itemStartY_PU = _movingProcessingItemVM.YPixelPos;
            }
        }

        /// <summary>
        /// Snaps each axis to whole grid units, truncating toward zero, and only moves once the
        /// delta is strictly larger than one grid unit. With a 10-pixel grid, a delta of 27 moves
        /// 20, -27 moves -20, and exactly 10 moves nothing. Only the view-models move here; the
        /// model is updated in StopMovingSelectedItems.
        /// </summary>
        public void MoveSelectedItemsByDelta(double xDelta_PU, double yDelta_PU)
        {
            double xMove = (Math.Abs(xDelta_PU) > _gridUnits ? _gridUnits * (int)(xDelta_PU / _gridUnits) : 0);
            double yMove = (Math.Abs(yDelta_PU) > _gridUnits ? _gridUnits * (int)(yDelta_PU / _gridUnits) : 0);

            if (xMove != 0 || yMove != 0)
            {
                // update the UI
                foreach (BaseProcessingItem_VM item_VM in SelectionManager.CurrentSelection)
                {
                    item_VM.MoveItemByDelta(xMove, yMove);
                }
            }
        }

        /// <summary>
        /// Uses the anchor item's displacement since StartMovingSelectedItems as the movement of
        /// the whole selection and writes it to the model once. A drag that returns to its start
        /// leaves the model untouched. The anchor is cleared afterwards, so a second stop call does
        /// nothing.
        /// </summary>
        public void StopMovingSelectedItems()
        {
            if (_movingProcessingItemVM != null)
            {
                // we only need to do something if there was movement
                double deltaX = _movingProcessingItemVM.XPixelPos - _itemStartX_PU;
                double deltaY = _movingProcessingItemVM.YPixelPos - _itemStartY_PU;
                if (deltaX != 0 || deltaY != 0)
                {
                    // update the Model objects with the new positions
                    MoveSelectedItemsByDelta_Model(deltaX, deltaY);
                }
                _movingProcessingItemVM = null;
            }
        }

        /// <summary>
        /// Converts the selection into model lists for a single MovePVObjects call. Blocks
        /// contribute their own endpoints through GetEndPointsForMove. The room-combine test is a
        /// separate if, not an else, so an item that passes both type tests adds its own block and
        /// also every base room block with its endpoints. Wires are added only through the else
        /// branch.
        /// </summary>
        public void MoveSelectedItemsByDelta_Model(double xDelta_PU, double yDelta_PU)
        {
            // compile a list of all blocks, including children if Block-in-Block and Room Combine is in the selection
            BlockList blocks = new BlockList();
            // compile a list of all wires
            WireList wires = new WireList();
            // compile a list of all the endpoints involved
            EndPointList endPoints = new EndPointList();
            foreach (BaseProcessingItem_VM item in SelectionManager.CurrentSelection)
            {
                if (item is Block_VM)
                {
                    blocks.Add((item as Block_VM).Block);
                    (item as Block_VM).GetEndPointsForMove(endPoints);
                }
                if (item is RoomCombineBlock_VM)
                {
                    foreach (Windows.Property.Processing.DSP.RoomCombine.BaseRoomBlock_VM roomBlock_VM in (item as RoomCombineBlock_VM).BaseRooms)
                    {
                        blocks.Add(roomBlock_VM.BlockRoom);
                        roomBlock_VM.GetEndPointsForMove(endPoints);
                    }
                }
                else if (item is Wire_VM)
                {
                    wires.Add((item as Wire_VM).Wire);
                }
            }

            // The pixel deltas are converted to grid units before reaching the config manager, and
            // the move runs under a busy cursor. After it returns, a null payload on the "Update
            // Processing Layout" token asks the layout to refresh.
            PresentationHelper.ShowBusyCursor(delegate()
            {
                VMLocator.ConfigurationStatic.ConfigManager.MovePVObjects(blocks, wires, endPoints, ProcessingUtil.PixelsToGridUnits(xDelta_PU), ProcessingUtil.PixelsToGridUnits(yDelta_PU));
            });

            {
                MessagingPayload winMessage = null;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Update Processing Layout");
            }

        }

        /// <summary>
        /// Moves only the given endpoints, passing null block and wire lists, then requests the
        /// same layout refresh as the whole-selection move.
        /// </summary>
        public void MoveEndPointsByDelta_Model(List<EndPoint_VM> endPointVMs, double xDelta_PU, double yDelta_PU)
        {
            // compile a list of all the endpoints to move
            EndPointList endPoints = new EndPointList();
            foreach (EndPoint_VM endPointVM in endPointVMs) { endPoints.Add(endPointVM.EndPoint); }

            PresentationHelper.ShowBusyCursor(delegate()
            {
                VMLocator.ConfigurationStatic.ConfigManager.MovePVObjects(null, null, endPoints, ProcessingUtil.PixelsToGridUnits(xDelta_PU), ProcessingUtil.PixelsToGridUnits(yDelta_PU));
            });
            {
                MessagingPayload winMessage = null;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(winMessage, "Update Processing Layout");
            }
        }

        #region Cut/Copy/Paste

        /// <summary>
        /// Copy is told to keep the selection because RemoveSelectedProcessingItems deletes
        /// whatever is still selected. Clearing the selection first would leave nothing to remove.
        /// </summary>
        public void Cut()
        {
            Copy(true);
            VMLocator.ConfigurationStatic.RemoveSelectedProcessingItems();
        }

        /// <summary>
        /// Serialises the selection to the clipboard under one of three formats, so Paste can tell
        /// a single block, a single wire and a mixed group apart. The clip also records a bounding
        /// box in grid units, which later sets the paste offset and the visibility check. An empty
        /// selection enters neither branch and an unfilled clip object is still passed to
        /// setClipboardData. Unless copying for Cut, the selection is cleared afterwards.
        /// </summary>
        public void Copy(bool keepSelectedForCut=false)
        {
            try
            {
                ProcessingClipData clipData = new ProcessingClipData();

                // put the clip data object and associated info into the clipdata object
                if (SelectionManager.CurrentSelection.Count == 1)
                {
                    if (SelectionManager.CurrentSelection[0] is Block_VM)
                    {
                        Block_VM block_VM = SelectionManager.CurrentSelection[0] as Block_VM;
                        clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Block();
                        clipData.LeftEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(block_VM.XPixelPos);
                        clipData.TopEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(block_VM.YPixelPos);
                        clipData.Width_GridUnits = block_VM.Width_GridUnits;
                        // One extra grid row of height is added, so each consecutive paste,
                        // shifted down by this height, leaves a gap row below the previous copy.
                        clipData.Height_GridUnits = block_VM.Height_GridUnits + 1; // add extra space to make things look more even
                        clipData.Data = (object)block_VM.Block;
                        clipData.IsBlockInBlock = block_VM.IsBlockInBlock;
                    }
                    else if (SelectionManager.CurrentSelection[0] is Wire_VM)
                    {
                        Wire_VM wire_VM = SelectionManager.CurrentSelection[0] as Wire_VM;
                        clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Wire();
                        // The wire's left edge is pulled five grid units further left than its
                        // pixel position gives, widening the box used when checking whether a
                        // pasted wire is visible.
                        clipData.LeftEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(wire_VM.XPixelPos) - 5;
                        clipData.TopEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(wire_VM.YPixelPos);
                        clipData.Width_GridUnits = wire_VM.Width_GridUnits;
                        clipData.Height_GridUnits = wire_VM.Height_GridUnits + 1; // add extra space to make things look more even
                        clipData.Data = (object)wire_VM.Wire;
                        clipData.IsBlockInBlock = false;
                    }
                }
                else if (SelectionManager.CurrentSelection.Count > 1)
                {
                    ArrayList dataItems = new ArrayList();

                    // find the drag bounding box dims
                    double left = -1;
                    double top = -1;
                    double right = 0;
                    double bottom = 0;

                    // iterate through the selections
                    foreach (BaseProcessingItem_VM selItem in SelectionManager.CurrentSelection)
                    {
                        // update dims
                        if (left == -1)
                        {
                            left = selItem.XPixelPos;
                        }
                        else if (selItem.XPixelPos < left)
                        {
                            left = selItem.XPixelPos;
                        }

                        if (top == -1)
                        {
                            top = selItem.YPixelPos;
                        }
                        else if (selItem.YPixelPos < top)
                        {
                            top = selItem.YPixelPos;
                        }

                        if (selItem is Block_VM)
                        {
                            Block_VM block_VM = selItem as Block_VM;
                            dataItems.Add((object)block_VM.Block);
                            right = Math.Max(right, block_VM.XPixelPos + ProcessingUtil.GridUnitsToPixels(block_VM.Width_GridUnits));
                            bottom = Math.Max(bottom, block_VM.YPixelPos + ProcessingUtil.GridUnitsToPixels(block_VM.Height_GridUnits));
                        }
                        else if (selItem is Wire_VM)
                        {
                            Wire_VM wire_VM = selItem as Wire_VM;
                            right = Math.Max(right, wire_VM.XPixelPos + ProcessingUtil.GridUnitsToPixels(wire_VM.Width_GridUnits));
                            // A wire's far vertical edge is taken from the distance between its
                            // two endpoints, not from Height_GridUnits as for blocks.
                            bottom = Math.Max(bottom, wire_VM.YPixelPos + Math.Abs(wire_VM.EndPoint1VM.YPixelPos - wire_VM.EndPoint2VM.YPixelPos));
                            dataItems.Add((object)wire_VM.Wire);
                        }
                    }

                    // Left and top round down and width and height round up in grid units, so the
                    // stored box always encloses every item; the height again gets one spare row.
                    clipData.LeftEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(left);
                    clipData.TopEdge_GridUnits = ProcessingUtil.PixelsToGridUnits_Floor(top);
                    clipData.Width_GridUnits = ProcessingUtil.PixelsToGridUnits_Ceiling(right - left);
                    clipData.Height_GridUnits = ProcessingUtil.PixelsToGridUnits_Ceiling(bottom - top) + 1; // add extra space to make things look more even
                    clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Multiple();
                    clipData.Data = (object)dataItems;
                    clipData.IsBlockInBlock = false;
                }

                setClipboardData(clipData);

                if (!keepSelectedForCut) { SelectionManager.DeselectAll(); }

                UpdateCommandAvailability();
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "Copy", "", ex, OOPS.ShowDebugMessage);
            }
        }

        /// <summary>
        /// Reads whichever clip format is on the clipboard, checking single block, then wire, then
        /// group. Each consecutive paste is placed further down, by growing _pastingOffset, which
        /// setClipboardData resets to zero on each copy. New model objects are created, and the
        /// list-change handlers add and select their view-models; _pasteInProgress makes them join
        /// one selection. Every deserialised clipboard object is deleted after use, whichever path
        /// ran.
        /// </summary>
        public void Paste()
        {
            try
            {
                bool pasteToExistingBlock;

                // Paste one Block
                if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Block()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Block());
                    if (clipData != null)
                    {
                        Block clipboardBlock = clipData.Data as Block;
                        if (clipboardBlock == null) { return; }

                        pasteToExistingBlock = false;
                        // check to see if one Block is selected and Paste it into that Block if they are compatible
                        if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Block_VM)
                        {
                            Action pasteInExistingBlockAction = null;
                            Block selectedBlock = (SelectionManager.CurrentSelection[0] as Block_VM).Block;
                            if (selectedBlock != null && selectedBlock.IsPasteCompatible(clipboardBlock))
                            {
                                if (pasteInExistingBlockAction == null) { pasteInExistingBlockAction = delegate() { selectedBlock.Paste(clipboardBlock); }; }
                                PresentationHelper.ShowBusyCursor(pasteInExistingBlockAction);
                                pasteToExistingBlock = true;
                            }
                        }

                        // Paste Block that has no ParentBlock
                        if (!pasteToExistingBlock)
                        {
                            // The offset grows by the clip height, so repeated pastes stack
                            // downward. For a clip 4 units high, the first paste lands 4 units
                            // below the source and the second 8 units below. The copy's Y is
                            // shifted, and the original coordinates are passed separately to
                            // CreateBlockFromCopy.
                            _pastingOffset += clipData.Height_GridUnits;
                            double origX = clipboardBlock.X;
                            double origY = clipboardBlock.Y;
                            clipboardBlock.Y += _pastingOffset;

                            PresentationHelper.ShowBusyCursor(delegate()
                            {
                                try
                                {
                                    // The flag stays set while the new block is created, so the
                                    // block-list handler adds the new view-model to the selection
                                    // instead of replacing it. The finally block clears the flag
                                    // even when creation throws.
                                    _pasteInProgress = true;
                                    SelectionManager.DeselectAll();

                                    if (Block.CreateBlockFromCopy(_configManager, clipboardBlock, origX, origY))
                                    {
                                        // The workspace is only panned to show the paste when
                                        // CreateBlockFromCopy reports that a block was created.
                                        ensurePasteItemVisibility(clipData, _pastingOffset);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.Paste()", ex, OOPS.ShowDebugMessage);
                                }
                                finally
                                {
                                    _pasteInProgress = false;
                                }
                            });
                        }

                        clipboardBlock.Delete();
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Wire()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Wire());
                    if (clipData != null)
                    {
                        Wire clipboardWire = clipData.Data as Wire;
                        if (clipboardWire == null) { return; }

                        // Wire pastes step down by one grid unit each time instead of a full clip
                        // height. Both ends get the same offset, so the wire's shape is kept.
                        _pastingOffset++;

                        PresentationHelper.ShowBusyCursor(delegate()
                        {
                            try
                            {
                                _pasteInProgress = true;
                                SelectionManager.DeselectAll();

                                Wire newWire = new Wire(_configManager, clipboardWire.End1.X, clipboardWire.End1.Y + _pastingOffset, clipboardWire.End2.X, clipboardWire.End2.Y + _pastingOffset);

                                ensurePasteItemVisibility(clipData, _pastingOffset);
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.Paste()", ex, OOPS.ShowDebugMessage);
                            }
                            finally
                            {
                                _pasteInProgress = false;
                            }
                        });

                        clipboardWire.Delete();
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Multiple()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Multiple());
                    if (clipData != null)
                    {
                        PresentationHelper.ShowBusyCursor(delegate()
                            {
                                try
                                {
                                    _pasteInProgress = true;
                                    SelectionManager.DeselectAll();

                                    // Each pasted group moves down by its clip height, and every
                                    // item in it takes the same offset, so their relative layout
                                    // is kept.
                                    ArrayList copiedItems = clipData.Data as ArrayList;
                                    _pastingOffset += clipData.Height_GridUnits;
                                
                                    bool ensureVisibility = false;

                                    foreach (object item in copiedItems)
                                    {
                                        if (item is Block)
                                        {
                                            Block block = item as Block;
                                            double origX = block.X;
                                            double origY = block.Y;
                                            block.Y += _pastingOffset;
                                            // A distributed program bus is skipped while one
                                            // already exists. PAGER1 and paging-station blocks are
                                            // skipped once the paging manager holds 32 stations. A
                                            // skipped block is still deleted, since it is only the
                                            // deserialised copy.
                                            if (Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.DIST_PROG_BUS || !(VMLocator.ConfigurationStatic.ConfigManager.IsDistributedProgramBusPresent))
                                            {
                                                if ((Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.PAGER1 && Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.PAGING_STATION) || VMLocator.ConfigurationStatic.ConfigManager.PagingManager.Stations.Count < 32)
                                                {
                                                    if (Block.CreateBlockFromCopy(_configManager, block, origX, origY))
                                                    {
                                                        ensureVisibility = true;
                                                    }
                                                }
                                            }
                                            block.Delete();
                                        }
                                        else if (item is Wire)
                                        {
                                            Wire wire = item as Wire;
                                            Wire newWire = new Wire(_configManager, wire.End1.X, wire.End1.Y + _pastingOffset, wire.End2.X, wire.End2.Y + _pastingOffset);
                                            ensureVisibility = true;
                                            wire.Delete();
                                        }
                                    }

                                    // The pan is attempted once for the whole group, and only if
                                    // at least one block or wire was actually created.
                                    if (ensureVisibility)
                                    {
                                        ensurePasteItemVisibility(clipData, _pastingOffset);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.Paste()", ex, OOPS.ShowDebugMessage);
                                }
                                finally
                                {
                                    _pasteInProgress = false;
                                }
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "Paste", "", ex, OOPS.ShowDebugMessage);
            }
        }

        /// <summary>
        /// Like Paste, but positions the paste at a clicked point, given in pixels and floored to
        /// grid units, instead of offsetting from the source. It does not touch _pastingOffset. A
        /// single block copied as block-in-block is not pasted here at all.
        /// </summary>
        public void PasteToPoint(Point point)
        {
            try
            {
                double gridunitsX = ProcessingUtil.PixelsToGridUnits_Floor(point.X);
                double gridunitsY = ProcessingUtil.PixelsToGridUnits_Floor(point.Y);

                // Paste one Block to the location of the right-mouse-click
                if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Block()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Block());
                    if (clipData != null && !(clipData.IsBlockInBlock))
                    {
                        Block clipboardBlock = clipData.Data as Block;
                        if (clipboardBlock == null) { return; }

                        double origX = clipboardBlock.X;
                        double origY = clipboardBlock.Y;
                        // The block's left edge goes one grid unit left of the clicked column, and
                        // its top goes on the clicked row.
                        clipboardBlock.X = gridunitsX - 1;
                        clipboardBlock.Y = gridunitsY;

                        PresentationHelper.ShowBusyCursor(delegate()
                        {
                            try
                            {
                                _pasteInProgress = true;
                                SelectionManager.DeselectAll();
                                Block.CreateBlockFromCopy(_configManager, clipboardBlock, origX, origY);
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.PasteToPoint()", ex, OOPS.ShowDebugMessage);
                            }
                            finally
                            {
                                _pasteInProgress = false;
                            }
                        });

                        clipboardBlock.Delete();
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Wire()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Wire());
                    if (clipData != null)
                    {
                        Wire clipboardWire = clipData.Data as Wire;
                        if (clipboardWire == null) { return; }

                        // The wire is translated so the minimum corner of its two ends lands on
                        // the clicked point. For ends (5,8) and (9,3) clicked at (20,20), the
                        // minimum corner is (5,3), so the ends become (20,25) and (24,20).
                        double end1XOrig = Math.Min(clipboardWire.End1.X, clipboardWire.End2.X);
                        double end1YOrig = Math.Min(clipboardWire.End1.Y, clipboardWire.End2.Y);

                        clipboardWire.End1.X = gridunitsX + (clipboardWire.End1.X - end1XOrig);
                        clipboardWire.End2.X = gridunitsX + (clipboardWire.End2.X - end1XOrig);
                        clipboardWire.End1.Y = gridunitsY + (clipboardWire.End1.Y - end1YOrig);
                        clipboardWire.End2.Y = gridunitsY + (clipboardWire.End2.Y - end1YOrig);

                        PresentationHelper.ShowBusyCursor(delegate()
                        {
                            try
                            {
                                _pasteInProgress = true;
                                SelectionManager.DeselectAll();
                                Wire newWire = new Wire(_configManager, clipboardWire.End1.X, clipboardWire.End1.Y, clipboardWire.End2.X, clipboardWire.End2.Y);
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.PasteToPoint()", ex, OOPS.ShowDebugMessage);
                            }
                            finally
                            {
                                _pasteInProgress = false;
                            }
                        });

                        clipboardWire.Delete();
                    }
                }
                else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Multiple()))
                {
                    ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Multiple());
                    if (clipData != null)
                    {
                        PresentationHelper.ShowBusyCursor(delegate()
                        {
                            try
                            {
                                _pasteInProgress = true;
                                SelectionManager.DeselectAll();

                                // Raising the stored left edge by one makes every item land one
                                // unit further left, matching the single-block rule. With left
                                // edge 10, now 11, clicked at column 30: a block at X 10 goes to
                                // 10-11+30 = 29 and one at X 12 goes to 31. This mutates only the
                                // deserialised clip object.
                                clipData.LeftEdge_GridUnits++;

                                ArrayList copiedItems = clipData.Data as ArrayList;

                                foreach (object item in copiedItems)
                                {
                                    if (item is Block)
                                    {
                                        Block block = item as Block;
                                        double origX = block.X;
                                        double origY = block.Y;

                                        block.X = (block.X - clipData.LeftEdge_GridUnits) + gridunitsX;
                                        block.Y = (block.Y - clipData.TopEdge_GridUnits) + gridunitsY;
                                        // The same bus and 32-station limits as in Paste apply
                                        // here; skipped copies are still deleted.
                                        if (Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.DIST_PROG_BUS || !(VMLocator.ConfigurationStatic.ConfigManager.IsDistributedProgramBusPresent))
                                        {
                                            if ((Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.PAGER1 && Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID) != BLOCK_TYPE.PAGING_STATION) || VMLocator.ConfigurationStatic.ConfigManager.PagingManager.Stations.Count < 32)
                                            {
                                                Block.CreateBlockFromCopy(_configManager, block, origX, origY);
                                            }
                                        }
                                        block.Delete();
                                    }
                                    else if (item is Wire)
                                    {
                                        Wire wire = item as Wire;
                                        // Wires are shifted by the same translation as the blocks,
                                        // so the group keeps its geometry around the click point.
                                        Wire newWire = new Wire(_configManager, wire.End1.X - clipData.LeftEdge_GridUnits + gridunitsX, wire.End1.Y - clipData.TopEdge_GridUnits + gridunitsY, wire.End2.X - clipData.LeftEdge_GridUnits + gridunitsX, wire.End2.Y - clipData.TopEdge_GridUnits + gridunitsY);
                                        wire.Delete();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GH.Oops("Model", "Block", "CreateBlockFromCopy", "Called from within the ProcessingWorkspace.PasteToPoint()", ex, OOPS.ShowDebugMessage);
                            }
                            finally
                            {
                                _pasteInProgress = false;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "PasteToPoint", "", ex, OOPS.ShowDebugMessage);
            }

        }

        #endregion Cut/Copy/Paste

        #region Wire Mode

        /// <summary>
        /// Starts wiring from the pixel centre of the node: its grid position converted to pixels
        /// plus half a grid unit on each axis.
        /// </summary>
        public void StartWire(Node_VM wireStartNodeVM)
        {
            Point wiringStartPoint = new Point(ProcessingUtil.GridUnitsToPixels(wireStartNodeVM.Node.X) + _gridUnits_Half, ProcessingUtil.GridUnitsToPixels(wireStartNodeVM.Node.Y) + _gridUnits_Half);
            StartWire(wireStartNodeVM, wiringStartPoint);
        }

        /// <summary>
        /// Enters wire mode and resets the count of wires made in this session, which CancelWire
        /// uses to decide whether a Shift release ends the session.
        /// </summary>
        public void StartWire(Node_VM wireStartNodeVM, Point wireStartPoint)
        {
            _numberOfWiresCreated = 0;

            WiringStartPoint = wireStartPoint;
            WiringStartNode = wireStartNodeVM;
            IsInWireMode = true;
        }

        /// <summary>
        /// Creates a wire from the stored start point to the given point, both floored to grid
        /// units. When the pointer is over a real, non-ghost end node, the end snaps to that node's
        /// centre. While Ctrl or Shift is still held, wire mode continues. The start point and node
        /// are not changed, so further wires fan out from the same start.
        /// </summary>
        public void EndWire(Point wireEndPoint)
        {
            if (IsInWireMode)
            {
                // make sure we end at the center of the end node, if there is one
                if (WiringEndNode != null && !WiringEndNode.IsGhost)
                {
                    wireEndPoint = new Point(ProcessingUtil.GridUnitsToPixels(WiringEndNode.Node.X) + _gridUnits_Half, ProcessingUtil.GridUnitsToPixels(WiringEndNode.Node.Y) + _gridUnits_Half);
                }

                // create a wire; start with VM since it has pixel values
                new Wire(_configManager, ProcessingUtil.PixelsToGridUnits_Floor(WiringStartPoint.X), ProcessingUtil.PixelsToGridUnits_Floor(WiringStartPoint.Y), ProcessingUtil.PixelsToGridUnits_Floor(wireEndPoint.X), ProcessingUtil.PixelsToGridUnits_Floor(wireEndPoint.Y));

                _numberOfWiresCreated++;

                // if the shift key is released then we are done wiring, but we only get here if the shift key or the ctrl key is released, so we need to check for the other too
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
                {
                    // cancel wiring mode
                    IsInWireMode = false;
                    WiringStartNode = null;
                    WiringEndNode = null;
                }
            }
        }

        /// <summary>
        /// A forced cancel (shiftRelease false) always leaves wire mode. A Shift release only does
        /// so once at least one wire has been made, so releasing Shift before any wire leaves the
        /// session running.
        /// </summary>
        public void CancelWire(bool shiftRelease)
        {
            if (IsInWireMode)
            {
                // check to see if we are releasing the shift key after making at least one wire or if we are forcing a cancellation
                if (!shiftRelease || (shiftRelease && _numberOfWiresCreated > 0))
                {
                    // cancel wiring mode
                    IsInWireMode = false;
                    WiringStartNode = null;
                    WiringEndNode = null;
                }
            }
        }

        #endregion

        #region EndPoints

        // used for multiple selection -- this method will be called for all the items in the marquee to find
        // any endpoint under the mouse cursor position at the beginning of the drag
        public EndPoint_VM GetMatchingEndPoint(EndPoint endPoint)
        {
            // Searches wire view-models in collection order and returns the first endpoint
            // view-model wrapping the given endpoint, or null when none does. Block entries are
            // passed over.
            EndPoint_VM foundEndPointVM = null;
            foreach (BaseProcessingItem_VM processingItem_VM in ProcessingItems)
            {
                // currently, only wires have EndPoints
                if (processingItem_VM is Wire_VM)
                {
                    foundEndPointVM = (processingItem_VM as Wire_VM).GetMatchingEndPoint(endPoint);
                    if (foundEndPointVM != null) { break; }
                }
            }
            return foundEndPointVM;
        }

        #endregion EndPoints

        /// <summary>
        /// The selection is cleared first, then every item is added with the add-to-selection call
        /// so the items accumulate into one selection.
        /// </summary>
        public void SelectAllItems()
        {
            SelectionManager.DeselectAll();
            foreach (BaseProcessingItem_VM processing_VM in ProcessingItems)
            {
                SelectionManager.AddToSelection(processing_VM, true);
            }
        }
        #endregion

        #region Event Response

        /// <summary>
        /// Runs when a configuration has been opened. Any open Paging Manager window for the
        /// previous view-model is told to close. A new paging view-model is then built for the
        /// loaded paging manager. Finally, the fully-loaded state is set and pushed to every
        /// existing block view-model.
        /// </summary>
        private void Framework_OnConfigOpened(ConfigFileStatus newStatus)
        {
            SelectionManager.DeselectAll();

            if (_pagingManagerPropertyVM != null)
            {
                // create the message
                MessagingPayload winMessage = new MessagingPayload();
                winMessage.Parameter = _pagingManagerPropertyVM.PropertyVM;

                // fire event to close the Paging Manager window if it is open
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(winMessage, "Close Paging Manager Window");
            }

            // create the Paging Manager window VM reference now that we have loaded a file
            _pagingManagerPropertyVM = new PagingManagerProperty_VM(_pagingManager);

            // hook into the Property_VMs that give this object information about the model
            _modelIsFullyLoaded = true;
            // Blocks added later pick up the flag in addBlock from _modelIsFullyLoaded, so both
            // existing and future blocks get the same state.
            foreach (BaseProcessingItem_VM processing_VM in ProcessingItems)
            {
                if (processing_VM is Block_VM)
                {
                    (processing_VM as Block_VM).ModelIsFullyLoaded = true;
                }
            }
        }

        /// <summary>
        /// Only the flag is cleared; block view-models that already have ModelIsFullyLoaded keep
        /// it, and the item list is cleared through the collection's Reset instead.
        /// </summary>
        private void Framework_OnConfigClosed(ConfigFileStatus newStatus)
        {
            _modelIsFullyLoaded = false;
        }

        /// <summary>
        /// Mirrors block-list changes into ProcessingItems on the UI thread. New blocks are
        /// selected only when loading has finished, so blocks created while a file loads stay
        /// unselected. A Reset clears wires as well as blocks. Only blocks with Workspace set are
        /// added. Removals try every old item, and removeBlock ignores blocks that have no
        /// view-model. Move and Replace actions are not handled.
        /// </summary>
        private void onBlockListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The load status is read on the raising thread before marshalling, so the decision
            // reflects the moment the change was raised.
            bool selectNewBlocks = (VMLocator.ConfigurationStatic.LoadStatus == LOAD_STATUS.Done);

            WPFThreadingHelper.InvokeIfRequired(delegate()
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    removeAllBlocksAndWires();
                }
                else if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Loop through new items
                    if (e.NewItems != null)
                    {
                        foreach (Object item in e.NewItems)
                        {
                            if (item is Block)
                            {
                                Block block = item as Block;
                                if (block.Workspace)
                                {
                                    addBlock(block, selectNewBlocks);
                                }
                            }
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (Block block in e.OldItems)
                        {
                            removeBlock(block);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Same pattern as the block handler, filtered on the wire's Visible flag for both
        /// additions and removals, so hidden wires never get a view-model.
        /// </summary>
        private void onWireListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            bool selectNewWires = (VMLocator.ConfigurationStatic.LoadStatus == LOAD_STATUS.Done);

            // handle the notification from a non-UI thread
            WPFThreadingHelper.InvokeIfRequired(delegate()
                {
                    if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        removeAllBlocksAndWires();
                    }
                    else if (e.Action == NotifyCollectionChangedAction.Add)
                    {
                        // Loop through new items
                        if (e.NewItems != null)
                        {
                            foreach (Object item in e.NewItems)
                            {
                                if (item is Wire)
                                {
                                    Wire wire = item as Wire;
                                    if (wire.Visible)
                                    {
                                        addWire(wire, selectNewWires);
                                    }
                                }
                            }
                        }
                    }
                    else if (e.Action == NotifyCollectionChangedAction.Remove)
                    {
                        if (e.OldItems != null)
                        {
                            foreach (Wire wire in e.OldItems)
                            {
                                if (wire.Visible)
                                {
                                    removeWire(wire);
                                }
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Any selection change, from any thread, recomputes the four toolbar states on the UI
        /// thread.
        /// </summary>
        private void onSelectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate()
            {
                UpdateCommandAvailability();
            });
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Initial fill, with no selection. Every block in the list is added, whereas the Add
        /// handler only adds blocks with Workspace set. Wires are filtered on Visible as they are
        /// later.
        /// </summary>
        private void populateBlocksAndWires()
        {
            if (_blockList != null)
            {
                foreach (Block block in _blockList)
                {
                    addBlock(block, false);
                }
            }

            if (_wireList != null)
            {
                foreach (Wire wire in _wireList)
                {
                    if (wire.Visible)
                    {
                        addWire(wire, false);
                    }
                }
            }
        }

        private void removeAllBlocksAndWires()
        {
            ProcessingItems.Clear();
        }

        /// <summary>
        /// Keeps blocks before wires in ProcessingItems, so a new block goes just before the first
        /// wire. For items [B, B, W, W], the counter stops at index 2, giving [B, B, B(new), W, W].
        /// With no wires it is appended at the end.
        /// </summary>
        private void addBlock(Block block, bool selectBlock)
        {
            // create a dspBlockVM and add it to the dspBlock_VM_List
            Block_VM newBlockVM = ProcessingVMManager.CreateBlockVM(block);

            // fill in associated ProcessingItem_VMs if the model is fully loaded
            if (_modelIsFullyLoaded) { newBlockVM.ModelIsFullyLoaded = true; }

            // insert the block so that it is behind the Wire_VM objects, but in front of the other Block_VM objects
            int count = 0;
            foreach (BaseProcessingItem_VM processing_VM in ProcessingItems)
            {
                if (processing_VM is Wire_VM)
                {
                    break;
                }
                count++;
            }
            ProcessingItems.Insert(count, newBlockVM);

            // During a paste, each new item is added to the selection so the whole paste ends up
            // selected together; otherwise SelectItem is used for the single new block.
            if (selectBlock)
            {
                if (_pasteInProgress)
                {
                    SelectionManager.AddToSelection(newBlockVM, true);
                }
                else
                {
                    SelectionManager.SelectItem(newBlockVM);
                }
            }
        }

        /// <summary>
        /// Removes the first block view-model that matches the model block and drops it from the
        /// selection. The loop breaks right after Remove, so the collection is not enumerated after
        /// being changed.
        /// </summary>
        private void removeBlock(Block block)
        {
            foreach (BaseProcessingItem_VM processingItemVM in ProcessingItems)
            {
                if (processingItemVM is Block_VM && (processingItemVM as Block_VM).IsMatch(block))
                {
                    ProcessingItems.Remove(processingItemVM);
                    SelectionManager.RemoveFromSelection(processingItemVM);
                    break;
                }
            }
        }

        /// <summary>
        /// Wires are appended, which keeps them after every block, as addBlock expects. Selection
        /// follows the same paste rule as for blocks.
        /// </summary>
        private void addWire(Wire wire, bool selectWire)
        {
            Wire_VM newWireVM = new Wire_VM(wire);
            ProcessingItems.Add(newWireVM);

            if (selectWire)
            {
                if (_pasteInProgress) 
                { 
                    SelectionManager.AddToSelection(newWireVM, true); 
                }
                else 
                { 
                    SelectionManager.SelectItem(newWireVM); 
                }
            }
        }

        /// <summary>
        /// Scans backward and removes the first matching wire view-model found from the end, then
        /// stops.
        /// </summary>
        private void removeWire(Wire wire)
        {
            // we are deleting from the end because Wires tend to be near the end of the list
            for (int count = ProcessingItems.Count - 1; count >= 0; count--)
            {
                BaseProcessingItem_VM processingItemVM = ProcessingItems[count];
                if (processingItemVM is Wire_VM && (processingItemVM as Wire_VM).IsMatch(wire))
                {
                    ProcessingItems.Remove(processingItemVM);
                    break;
                }
            }
        }

        /// <summary>
        /// Cut needs at least one selected item. A single block-in-block or room processor block is
        /// excluded; in a multi-item selection such blocks do not disable Cut.
        /// </summary>
        private bool isCutAvailable()
        {
            bool available = false;

            if (SelectionManager.CurrentSelection.Count > 0)
            {
                available = true;

                // disable Cut for a single BlockInBlock block or RoomProcessorBlock
                if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Block_VM)
                {
                    if ((SelectionManager.CurrentSelection[0] as Block_VM).IsBlockInBlock ||
                        SelectionManager.CurrentSelection[0] is Windows.Property.Processing.DSP.RoomCombine.RoomProcessorBlock_VM)
                    {
                        available = false;
                    }
                }
            }

            return available;
        }

        /// <summary>
        /// Copy is excluded only for a lone room processor block; block-in-block blocks can still
        /// be copied, unlike with Cut.
        /// </summary>
        private bool isCopyAvailable()
        {
            bool available = false;

            if (SelectionManager.CurrentSelection.Count > 0)
            {
                available = true;

                // disable Copy for a single RoomProcessorBlock
                if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Windows.Property.Processing.DSP.RoomCombine.RoomProcessorBlock_VM)
                {
                    available = false;
                }
            }

            return available;
        }

        /// <summary>
        /// Deserialises the clipboard on each call and applies per-type rules to a single block.
        /// Room processor is never allowed. Room combine processor needs an empty selection. A bus
        /// is allowed only while none exists, and a paging station only below 32 stations. Other
        /// blocks allowed with no selection or a multi-item selection must be non-block-in-block,
        /// non-input, non-output and not PAGER1. With exactly one block selected, the paste depends
        /// on IsPasteCompatible. Any wire clip is allowed. A group is allowed once it holds a wire
        /// or any permitted block.
        /// </summary>
        private bool isPasteAvailable()
        {
            bool available = false;

            if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Block()))
            {
                ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Block());
                if (clipData != null)
                {
                    Block copiedBlock = clipData.Data as Block;
                    if (copiedBlock == null) { return false; }
                    BLOCK_TYPE copiedBlockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(copiedBlock.BlockTypeID);
                    BLOCK_CATEGORY copiedBlockCategory = Model_IDConverters.GetBlockCategoryFromBlockTypeId(copiedBlock.BlockTypeID);

                    if (copiedBlockType == BLOCK_TYPE.ROOM_PROCESSOR)
                    {
                        available = false;
                    }
                    else if (copiedBlockType == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR)
                    {
                        available = (SelectionManager.CurrentSelection.Count == 0);
                    }
                    else if (copiedBlockType == BLOCK_TYPE.DIST_PROG_BUS)
                    {
                        available = !VMLocator.ConfigurationStatic.ConfigManager.IsDistributedProgramBusPresent;
                    }
                    // a total of 32 paging stations is allowed per system
                    else if (copiedBlockType == BLOCK_TYPE.PAGING_STATION)
                    {
                        available = (VMLocator.ConfigurationStatic.ConfigManager.PagingManager.Stations.Count < 32);
                    }
                    else if (SelectionManager.CurrentSelection.Count == 0)
                    {
                        // nothing selected, the only invalid paste is BlockInBlock
                        // we also don't allow input and output blocks to be copied from one to another
                        // also Paging station is not allowed to be copied and paste
                        if (!(clipData.IsBlockInBlock) && copiedBlockCategory != BLOCK_CATEGORY.INPUT && copiedBlockCategory != BLOCK_CATEGORY.OUTPUT
                            && copiedBlockType != BLOCK_TYPE.PAGER1)
                        {
                            available = true;
                        }
                    }
                    else if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Block_VM)
                    {
                        Block selectedBlock = (SelectionManager.CurrentSelection[0] as Block_VM).Block;
                        if (selectedBlock != null && selectedBlock.IsPasteCompatible(copiedBlock)) { available = true; }
                    }
                    else
                    {
                        // selection exists, the only invalid paste is BlockInBlock, we also don't allow input and
                        // output blocks to be copied from one to another
                        // also Paging station is not allowed to be copied and paste
                        if (!(clipData.IsBlockInBlock) && copiedBlockCategory != BLOCK_CATEGORY.INPUT && copiedBlockCategory != BLOCK_CATEGORY.OUTPUT 
                            && copiedBlockType != BLOCK_TYPE.PAGER1)
                        {
                            available = true;
                        }
                    }
                    // The block deserialised for this check is deleted once it has been examined.
                    copiedBlock.Delete();
                }
            }
            else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Wire()))
            {
                available = true;
            }
            else if (Clipboard.ContainsData(DataConstants.GetDataFormat_Clip_Processing_Multiple()))
            {
                ProcessingClipData clipData = getClipboardData(DataConstants.GetDataFormat_Clip_Processing_Multiple());
                if (clipData != null)
                {
                    ArrayList copiedItems = clipData.Data as ArrayList;
                    // An empty group, or one holding only input, output or PAGER1 blocks, leaves
                    // Paste disabled. The first wire or other block enables it and ends the scan.
                    // The 32-station and bus limits are not checked here; Paste applies them per
                    // item.
                    foreach (object item in copiedItems)
                    {
                        if (item is Block)
                        {
                            Block copiedBlock = item as Block;
                            BLOCK_TYPE copiedBlockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(copiedBlock.BlockTypeID);
                            BLOCK_CATEGORY copiedBlockCategory = Model_IDConverters.GetBlockCategoryFromBlockTypeId(copiedBlock.BlockTypeID);

                            // we don't allow inputs and outputs to be copied, also Paging station is not allowed to be copied and paste
                            if (copiedBlockCategory == BLOCK_CATEGORY.INPUT || copiedBlockCategory == BLOCK_CATEGORY.OUTPUT || copiedBlockType == BLOCK_TYPE.PAGER1) { continue; }
                            available = true;
                            break;
                        }
                        else if (item is Wire)
                        {
                            available = true;
                            break;
                        }
                    }
                }
            }

            return available;
        }

        /// <summary>
        /// Same rules as Cut, plus a single distributed program bus is undeletable while the
        /// manager reports CanRemoveDPB false. The observer in the constructor re-runs this check
        /// when that flag changes.
        /// </summary>
        private bool isDeleteAvailable()
        {
            bool available = false;

            if (SelectionManager.CurrentSelection.Count > 0)
            {
                available = true;

                // disable Delete for a single BlockInBlock block or RoomProcessorBlock
                if (SelectionManager.CurrentSelection.Count == 1 && SelectionManager.CurrentSelection[0] is Block_VM)
                {
                    if ((SelectionManager.CurrentSelection[0] as Block_VM).IsBlockInBlock ||
                        SelectionManager.CurrentSelection[0] is Windows.Property.Processing.DSP.RoomCombine.RoomProcessorBlock_VM)
                    {
                        available = false;
                    }
                    else if ((SelectionManager.CurrentSelection[0] as Block_VM).Type == BLOCK_TYPE.DIST_PROG_BUS && !_configManager.distributedProgramManager.CanRemoveDPB)
                    {
                        available = false;
                    }
                }
            }

            return available;
        }

        /// <summary>
        /// Returns null when the format is absent or its data is null. Otherwise the stored
        /// MemoryStream is deserialised with BinaryFormatter, and the ClipDataBinder resolves the
        /// types. Each call yields new objects, so callers own and delete the Blocks and Wires they
        /// receive.
        /// </summary>
        private ProcessingClipData getClipboardData(string clipFormat)
        {
            ProcessingClipData returnValue = null;

            if (Clipboard.ContainsData(clipFormat))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new ClipDataBinder();
                MemoryStream ms = new MemoryStream();
                ms = (MemoryStream)Clipboard.GetData(clipFormat);
                if (ms != null)
                {
                    returnValue = (ProcessingClipData)bf.Deserialize(ms);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Serialises the clip into a memory stream and replaces the clipboard contents with it
        /// under the clip's own format name. The paste offset is reset so the first paste after a
        /// new copy starts one offset below the source again.
        /// </summary>
        private void setClipboardData(ProcessingClipData processingClipData)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, processingClipData);
            Clipboard.Clear();
            _pastingOffset = 0;
            Clipboard.SetData(processingClipData.Format, ms);
        }

        /// <summary>
        /// Moves the clip's top edge by the paste offset, changing the caller's object, and
        /// converts the box to pixels. The visible area in workspace pixels is derived from the
        /// navigation offset and scale. If the item is not fully visible, the view is panned
        /// vertically first and horizontally only if that was not enough. Example: item bottom 900,
        /// visible bottom 700 gives a vertical pan offset of -200.
        /// </summary>
        private void ensurePasteItemVisibility(ProcessingClipData processingClipData, double YOffset)
        {
            processingClipData.TopEdge_GridUnits += YOffset;

            Rect newItemRect = new Rect(
                processingClipData.LeftEdge_GridUnits * ProcessingUtil.GetGridUnits(),
                processingClipData.TopEdge_GridUnits * ProcessingUtil.GetGridUnits(),
                processingClipData.Width_GridUnits * ProcessingUtil.GetGridUnits(),
                processingClipData.Height_GridUnits * ProcessingUtil.GetGridUnits()
            );

            // The navigation offsets are negated and divided by the scale to give the visible
            // top-left in unscaled workspace pixels. The container size divided by the scale gives
            // the visible width and height.
            Rect visibleRect = new Rect(
                NavigationManagerVM.WS_OffsetX / NavigationManagerVM.WS_ScaleFactor * -1,
                NavigationManagerVM.WS_OffsetY / NavigationManagerVM.WS_ScaleFactor * -1,
                NavigationManagerVM.WS_ContainerSize.Width / NavigationManagerVM.WS_ScaleFactor,
                NavigationManagerVM.WS_ContainerSize.Height / NavigationManagerVM.WS_ScaleFactor
            );

            // see if the new block is outside the workspace visible area
            if (!visibleRect.Contains(newItemRect))
            {
                Point offset;

                // we need to pan the workspace to be able to see the block
                offset = new Point(0, 0);
                offset.Y = (newItemRect.Bottom - visibleRect.Bottom);
                offset.Y *= -1;
                NavigationManagerVM.PanWS(offset);

                // The visible rectangle is rebuilt after the pan so the second check sees the new
                // offset.
                visibleRect = new Rect(
                    NavigationManagerVM.WS_OffsetX / NavigationManagerVM.WS_ScaleFactor * -1,
                    NavigationManagerVM.WS_OffsetY / NavigationManagerVM.WS_ScaleFactor * -1,
                    NavigationManagerVM.WS_ContainerSize.Width / NavigationManagerVM.WS_ScaleFactor,
                    NavigationManagerVM.WS_ContainerSize.Height / NavigationManagerVM.WS_ScaleFactor
                );

                // see if the new block is still outside the workspace visible area
                if (!visibleRect.Contains(newItemRect))
                {
                    // the vertical placement wasn't enough
                    offset = new Point(0, 0);
                    offset.X = (newItemRect.Left - visibleRect.Left);
                    offset.X *= -1;
                    NavigationManagerVM.PanWS(offset);
                }
            }
        }

        #endregion

        #region IDropTarget methods

        /// <summary>
        /// Only drags from the two processing palettes are accepted, as copies; any other source is
        /// shown as no-drop. The drop preview follows the mouse, minus the drag offset, snapped
        /// down to whole grid units and converted back to pixels. With a 10-pixel grid and offset
        /// 10, a mouse X of 57 gives floor(4.7)=4, so the preview sits at 40.
        /// </summary>
        public virtual void DragOver(Elsalix.BridaNix.DnD.DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null) { return; }

            // update the drop target type in case one is set
            ProcessingDropTargetVM.UpdateType(dropInfo.Data as ViewModelBase);

            // process the drop information
            if (string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_IOBlocks") == 0 || string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_DSPBlocks") == 0)
            {
                dropInfo.DragSourceInfo.Operation = BridaNix.DnD.DragDropOp.Copy;

                Point position = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
                ProcessingDropTargetVM.UpdatePosition(ProcessingUtil.PixelsToGridUnits_Floor(position.X - _xDragOffset) * ProcessingUtil.GetGridUnits(), ProcessingUtil.PixelsToGridUnits_Floor(position.Y - _yDragOffset) * ProcessingUtil.GetGridUnits());
            }
            else
            {
                dropInfo.DragSourceInfo.Operation = BridaNix.DnD.DragDropOp.None;
            }
        }

        /// <summary>
        /// The preview is hidden on every drop. The I/O palette creates an I/O block for a dropped
        /// audio port, and the DSP palette creates a block of the mapped type. A zero port ID or a
        /// zero mapped type ID creates nothing. Creation places the block one grid unit left of the
        /// snapped preview column, and creation errors are reported through GH.Oops.
        /// </summary>
        public virtual void Drop(Elsalix.BridaNix.DnD.DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null) { return; }

            ProcessingDropTargetVM.Hide();

            if (string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_IOBlocks") == 0)
            {
                AudioPort_VM audioPort_VM = dropInfo.Data as AudioPort_VM;
                if (audioPort_VM != null)
                {
                    try
                    {
                        uint audioPortID = audioPort_VM.AudioPort.AudioPortID;
                        if (audioPortID != 0)
                        {
                            Point position = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
                            PresentationHelper.ShowBusyCursor(delegate()
                            {
                                Block.CreateIOBlock(_configManager, audioPort_VM.AudioPort, ProcessingUtil.PixelsToGridUnits_Floor(position.X - _xDragOffset) - 1, ProcessingUtil.PixelsToGridUnits_Floor(position.Y - _yDragOffset), "", 10);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        GH.Oops("Model", "Block", "CreateIOBlock", "", ex, OOPS.ShowDebugMessage);
                    }
                }
            }
            else if (string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_DSPBlocks") == 0)
            {
                ProcessingPalette_HostProcessing_Block_VM processingPalette_HostProcessing_Block_VM = dropInfo.Data as ProcessingPalette_HostProcessing_Block_VM;
                if (processingPalette_HostProcessing_Block_VM != null)
                {
                    try
                    {
                        uint blockTypeId = Model_IDConverters.GetBlockTypeIdFromHostProcessingBlockType(processingPalette_HostProcessing_Block_VM.Type);
                        if (blockTypeId != 0)
                        {
                            Point position = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
                            PresentationHelper.ShowBusyCursor(delegate()
                            {
                                Block.CreateBlock(_configManager, blockTypeId, ProcessingUtil.PixelsToGridUnits_Floor(position.X - _xDragOffset) - 1, ProcessingUtil.PixelsToGridUnits_Floor(position.Y - _yDragOffset), "", 10);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        GH.Oops("Model", "Block", "CreateBlock", "", ex, OOPS.ShowDebugMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the drop preview when the drag leaves the canvas without dropping.
        /// </summary>
        public virtual void DragLeave(Elsalix.BridaNix.DnD.DropTargetInfo dropInfo)
        {
            ProcessingDropTargetVM.Hide();
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Manager and list references taken from the ConfigManager in the constructor; the block
        /// and wire lists are the sources of the change events that keep ProcessingItems current.
        /// </summary>
        private ConfigManager _configManager;
        private BlockList _blockList;
        private WireList _wireList;
        private DSPManager _dspManager;
        private LinkManager _linkManager;
        private PresetManager _presetManager;
        private PagingManager _pagingManager; 

        // property variables
        private BaseProcessingItem_VM _movingProcessingItemVM;
        private double _itemStartX_PU;
        private double _itemStartY_PU;

        private double _gridUnits;
        private double _gridUnits_Half;
        private double _xDragOffset;
        private double _yDragOffset;

        /// <summary>
        /// True only while a paste creates model objects, so addBlock and addWire add new items to
        /// the selection instead of replacing it.
        /// </summary>
        private bool _pasteInProgress = false;
        /// <summary>
        /// Wires created since the last StartWire; lets a Shift release end wire mode only after at
        /// least one wire exists.
        /// </summary>
        private int _numberOfWiresCreated = 0;
        /// <summary>
        /// Grid-unit offset added to consecutive pastes of the same clip. It grows with each paste
        /// and returns to zero whenever new data is copied.
        /// </summary>
        private double _pastingOffset;
        /// <summary>
        /// Set once a configuration has finished opening; new block view-models inherit it in
        /// addBlock.
        /// </summary>
        private bool _modelIsFullyLoaded = false;

        private readonly PropertyObserver<DistributedProgramManager> _observer;
        #endregion

        #region Wire Mode

        /// <summary>
        /// Wire start in pixels, set by StartWire and read by EndWire; it stays the same for every
        /// wire made in one wiring session.
        /// </summary>
        private Point _wiringStartPoint;
        public Point WiringStartPoint
        {
            get
            {
                return _wiringStartPoint;
            }
            set
            {
                _wiringStartPoint = value;
                RaisePropertyChanged("WiringStartPoint");
            }
        }

        private Node_VM _wiringStartNode;
        /// <summary>
        /// Changing the start node clears the wiring highlight flag on the old node and sets it on
        /// the new one, so at most this node carries the start highlight. Assigning the same node
        /// does nothing.
        /// </summary>
        public Node_VM WiringStartNode
        {
            get
            {
                return _wiringStartNode;
            }
            set
            {
                if (value != _wiringStartNode)
                {
                    if (_wiringStartNode != null) { _wiringStartNode.IsWiringSourceTarget = false; }
                    _wiringStartNode = value;
                    if (_wiringStartNode != null) { _wiringStartNode.IsWiringSourceTarget = true; }
                    RaisePropertyChanged("WiringStartNode");
                }
            }
        }

        private Node_VM _wiringEndNode;
        public Node_VM WiringEndNode
        {
            get
            {
                return _wiringEndNode;
            }
            set
            {
                // cannot create a Wire that starts and ends at the same Node_VM
                if (value != null && value == WiringStartNode) { return; }

                if (value != _wiringEndNode)
                {
                    if (_wiringEndNode != null) { _wiringEndNode.IsWiringSourceTarget = false; }
                    _wiringEndNode = value;
                    if (_wiringEndNode != null) { _wiringEndNode.IsWiringSourceTarget = true; }
                    RaisePropertyChanged("WiringEndNode");
                }
            }
        }

        #endregion
    }
}
