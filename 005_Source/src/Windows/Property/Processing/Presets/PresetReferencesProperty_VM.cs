/*
 * Builds a property-window view model that lists the presets attached to a block, link or control
 * item, leaving out room-control presets. The constructor picks the model's preset list by the
 * referenced view model's runtime type and fills PresetReferenceVMs from it. It then subscribes to
 * that list's CollectionChanged so later adds and removes are mirrored. The window title follows
 * the referenced object's name through a property observer held in a field. Each
 * PresetReference_VM receives this object as its container, and IsMatch compares instances by
 * their underlying Block or Link.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Model = Elsalix.Rooster.Model;
using Common = Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets
{
	/******************************************************************************/
	/*!	\class PresetReferencesProperty_VM
	*	\brief Serves as a ViewModel for a PresetReferencesProperty_Win Window
	*	\date July 2011
	*	\version 1.0
	*/
	/******************************************************************************/

    public class PresetReferencesProperty_VM : BaseProperty_VM, IPresetContainer
    {
        #region Constructors

		/***************************************
		* Default Constructor
		****************************************/

		public PresetReferencesProperty_VM(ViewModelBase referencedObjectVM)
            : base(WINDOW_OWNER.PROCESSING)
        {
 			// The collection must exist before populatePresets appends to it; the type checks
 			// below run in order, and an object of any other type leaves it empty, the title unset
 			// and no handler attached.
 			_referencedObjectVM = referencedObjectVM;
            PresetReferenceVMs = new ObservableCollection<PresetReference_VM>();

            if (_referencedObjectVM is Block_VM)
            {
                Block_VM _blockVM = _referencedObjectVM as Block_VM;
                if (_blockVM != null)
                {
                    populatePresets(_blockVM.Block.Presets);
                    // Filling before subscribing means existing presets are wrapped once by
                    // populatePresets, and only later changes reach Presets_CollectionChanged.
                    _blockVM.Block.Presets.CollectionChanged += new NotifyCollectionChangedEventHandler(Presets_CollectionChanged);
                    PropertyWindowTitle = _blockVM.NameVM.Name;
                    // Keeping the observer in _observerName holds a reference to it for the life
                    // of this view model; its handler copies every new Name into the title.
                    _observerName = new PropertyObserver<Common.Name_VM>(_blockVM.NameVM)
                        .RegisterHandler(n => n.Name, n =>
                        {
                            PropertyWindowTitle = n.Name;
                        });
                }
            }
            else if (_referencedObjectVM is Link_VM)
            {
                Link_VM _linkVM = _referencedObjectVM as Link_VM;
                if (_linkVM != null)
                {
                    populatePresets(_linkVM.Link.Presets);
                    _linkVM.Link.Presets.CollectionChanged += new NotifyCollectionChangedEventHandler(Presets_CollectionChanged);
                    PropertyWindowTitle = _linkVM.LinkName.Name;
                    _observerName = new PropertyObserver<Common.Name_VM>(_linkVM.LinkName)
                        .RegisterHandler(n => n.Name, n =>
                        {
                            PropertyWindowTitle = n.Name;
                        });
                }
            }
            else if (_referencedObjectVM is ControlItem_VM)
            {
                ControlItem_VM _controlVM = _referencedObjectVM as ControlItem_VM;
                if (_controlVM != null)
                {
                    populatePresets(_controlVM.Control.Presets);
                    _controlVM.Control.Presets.CollectionChanged += new NotifyCollectionChangedEventHandler(Presets_CollectionChanged);
                    PropertyWindowTitle = _controlVM.NameVM.Name;
                    _observerName = new PropertyObserver<Common.Name_VM>(_controlVM.NameVM)
                        .RegisterHandler(n => n.Name, n =>
                        {
                            PropertyWindowTitle = n.Name;
                        });
                }
            }

			// Set for every referenced type, including those that matched no branch above.
			HelpTopicID = 1115; 
        }
        #endregion

        #region Public Properties
        
	    public ViewModelBase ReferencedObjectVM
	    {
		    get { return _referencedObjectVM; }
	    }

        public ObservableCollection<PresetReference_VM> PresetReferenceVMs { get; private set; }
        #endregion

        #region Event Handlers

        private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Reset the mirror is emptied and the handler returns at once, so the add and
            // remove checks are not reached.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                PresetReferenceVMs.Clear();
                return;
            }

            // New presets are appended at the end of the mirror, ignoring their position in the
            // model list, with the same room-control filter as populatePresets.
            if( e.Action == NotifyCollectionChangedAction.Add &&
                e.NewItems != null)
            {
                foreach (Model.Preset _p in e.NewItems)
                {
                    if (!_p.IsRoomControl)
                        PresetReferenceVMs.Add(new PresetReference_VM(_p, this));
                }
            }
            // For each removed preset, only the first wrapper whose IsMatch is true is removed and
            // cleaned up. The break is required because changing PresetReferenceVMs inside its own
            // foreach would make the next iteration throw. Room-control presets have no wrapper,
            // so nothing matches them. Replace and Move actions fail all three checks and change
            // nothing.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (Model.Preset _p in e.OldItems)
                {
                    foreach (PresetReference_VM _pr in PresetReferenceVMs)
                    {
                        if (_pr.IsMatch(_p))
                        {
                            PresetReferenceVMs.Remove(_pr);
                            _pr.Cleanup();
                            break;
                        }
                    }
                }
            }
        }

        public delegate void PresetPriorityChangedHandler();
        public event PresetPriorityChangedHandler OnPresetPriorityChanged;

        /// <summary>
        /// The null check avoids a NullReferenceException when nothing has subscribed to
        /// OnPresetPriorityChanged.
        /// </summary>
        public void UpdatePresetPriorities()
        {
            if (OnPresetPriorityChanged != null)
            {
                OnPresetPriorityChanged();
            }
        }

        public void UpdatePresetIsActive(Preset_VM presetVM)
        {
        }
        #endregion
        #region Private Methods	
        /// <summary>
        /// Room-control presets are skipped, so for example a list of three presets with one
        /// room-control entry yields two wrappers.
        /// </summary>
        private void populatePresets(Model.PresetList presets)
        {
            foreach (Model.Preset _p in presets)
            {
                if (!_p.IsRoomControl)
                    PresetReferenceVMs.Add(new PresetReference_VM(_p, this));
            }
        }

        #endregion

        #region IsMatch Override
        /// <summary>
        /// Returns true only when both instances reference a Block_VM whose Block values compare
        /// equal with the != operator, or both reference a Link_VM with equal Link values. A block
        /// window compared with a link window, any ControlItem_VM pair, or an argument that is not
        /// a PresetReferencesProperty_VM returns false.
        /// </summary>
        public override bool IsMatch(BaseProperty_VM basePropertyVM)
        {
            var properties = basePropertyVM as PresetReferencesProperty_VM;

            if (properties != null)
            {
                if (properties.ReferencedObjectVM is Block_VM && ReferencedObjectVM is Block_VM)
                {
                    if (((ReferencedObjectVM) as Block_VM).Block != ((properties.ReferencedObjectVM) as Block_VM).Block)
                        return false;
                    else
                        return true;

                }
                else if (properties.ReferencedObjectVM is Link_VM && ReferencedObjectVM is Link_VM)
                {
                    if (((ReferencedObjectVM) as Link_VM).Link != ((properties.ReferencedObjectVM) as Link_VM).Link)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        #endregion
        #region Private Members
	    /// <summary>
	    /// Assigned only in the constructor and exposed read-only through ReferencedObjectVM.
	    /// </summary>
	    private ViewModelBase _referencedObjectVM;
        private PropertyObserver<Common.Name_VM> _observerName;
		#endregion
	}
}
