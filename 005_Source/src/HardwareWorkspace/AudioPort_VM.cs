/*
 * Wraps a model audio port for the hardware palette and tracks whether that port is placed on the
 * processing workspace. The constructor reads the port's block type and linked node, then
 * registers property observers so IsVisibleToUser, CanAddAsCascadeInput and the workspace-usage
 * flags follow later model changes. SetLinkedBlock ties the port to a workspace block, mirroring
 * its selection and, for most block types, its name. Dragging hands this object to the drag system
 * and, for cascade-capable ports, broadcasts the drag state.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Model = Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using System.Collections.Specialized;
namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class AudioPort_VM : BaseDevice_VM, IDragSource
	{
		#region declarations

		public Model.AudioPort AudioPort { get { return _audioPort; } }
		public Name_VM PortNameVM { get; set; }
		public CHANNEL_DIRECTION Direction { get; set; }

		Name_VM _paletteNameVM;
		public Name_VM PaletteNameVM
		{
			get { return _paletteNameVM; }
			set { _paletteNameVM = value; RaisePropertyChanged("PaletteNameVM"); }
		}

		Block_VM _blockVM; 
		public Block_VM BlockVM 
		{ 
			get { return _blockVM; } 
			set { _blockVM = value; RaisePropertyChanged("BlockVM"); } 
		}

		public ObservableCollection<AudioChannel_VM> AudioChannelVMs { get; private set; }

		protected PropertyObserver<Model.AudioPort> _observerAudioPort = null;
		protected PropertyObserver<Block_VM> _observerBlockVM = null;
		PropertyObserver<Name_VM> _observerBlockName = null;

		Model.AudioPort _audioPort = null;
		Model.Node _node = null;

		bool _canAddAsCascadeInput;
		public bool CanAddAsCascadeInput 
		{
			get { return _canAddAsCascadeInput; }
			set { if (value != _canAddAsCascadeInput) {_canAddAsCascadeInput = value; RaisePropertyChanged("CanAddAsCascadeInput");} }
		}

		bool _isVisibleToUser;
		public bool IsVisibleToUser 
		{
			get { return _isVisibleToUser; }
			set { if (value != _isVisibleToUser) {_isVisibleToUser = value; RaisePropertyChanged("IsVisibleToUser");} }
		}

		bool _isEnabled = true;
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { if (value != _isEnabled) { _isEnabled = value; RaisePropertyChanged("IsEnabled"); } }
		}

		bool _isUsedOnWorkspace;
		public bool IsUsedOnWorkspace 
		{
			get { return _isUsedOnWorkspace; }
			set 
			{ 
				if (value != _isUsedOnWorkspace) 
				{ 
					_isUsedOnWorkspace = value; 
					RaisePropertyChanged("IsUsedOnWorkspace"); 
					// The inverse flag is updated here, and CursorType is re-announced because the
					// cursor depends on whether the port is unused.
					IsNOTUsedOnWorkspace = !IsUsedOnWorkspace;
					RaisePropertyChanged("CursorType");
				} 
			}
		}

		bool _isNOTUsedOnWorkspace = true;
		public bool IsNOTUsedOnWorkspace
		{
			get { return _isNOTUsedOnWorkspace; }
			set
			{
				if (value != _isNOTUsedOnWorkspace)
				{
					_isNOTUsedOnWorkspace = value;
					RaisePropertyChanged("IsNOTUsedOnWorkspace");
					// When the port becomes unused, the palette falls back to the port's own name
					// and stops copying the block's name into it.
					if (_isNOTUsedOnWorkspace)
					{
						PaletteNameVM = PortNameVM;
						if (_observerBlockName != null)
						{
							_observerBlockName.UnregisterHandler(n => n.Name);
							_observerBlockName = null;
						}
					}
				}
			}
		}

		bool _isWorkspaceBlockSelected;
		public bool IsWorkspaceBlockSelected 
		{
			get { return _isWorkspaceBlockSelected; }
			set 
			{ 
				if (value != _isWorkspaceBlockSelected)
				{
					 _isWorkspaceBlockSelected = value; 
					RaisePropertyChanged("IsWorkspaceBlockSelected"); 
				} 
			}
		}

		public ElsalixCursorType CursorType
		{
			// This is computed on each read; the setter ignores its value and only re-raises the
			// notification so bindings query it again.
			get { return getBlockCursorType(); }
			set { RaisePropertyChanged("CursorType");}
		}
		#endregion

		#region constructor

		public AudioPort_VM(Model.AudioPort audioPort, DEVICE_MODEL model, CHANNEL_DIRECTION channelDirection, uint channelNumber)
		{
			_audioPort = audioPort;

			PortNameVM = new Name_VM(_audioPort);
			PaletteNameVM = PortNameVM;
			Direction = channelDirection;

			System.Diagnostics.Debug.Assert(_audioPort != null);
			
			AudioChannelVMs = new ObservableCollection<AudioChannel_VM>();

			if (_audioPort != null)
			{
				// Both handlers run once with the current values, so the flags are correct before
				// any observer fires on a later change.
				blockTypeIdChanged(_audioPort.BlockTypeID);
				setLinkedNode(_audioPort.LinkedNode);

				_observerAudioPort = new PropertyObserver<Model.AudioPort>(_audioPort)
					.RegisterHandler(n => n.BlockTypeID, n => { blockTypeIdChanged(n.BlockTypeID); })
					.RegisterHandler(n => n.LinkedNode, n => { setLinkedNode(n.LinkedNode); });

				// Only PAGER1 devices tie enablement to the paging station count, and the
				// CollectionChanged subscription re-evaluates it on each add or remove.
				if (model == DEVICE_MODEL.PAGER1)
				{
					updateAudioPortEnableState();
					if (_audioPort.ConfigManager != null)
						_audioPort.ConfigManager.PagingManager.Stations.CollectionChanged += new NotifyCollectionChangedEventHandler(Stations_CollectionChanged);
				}
			}

			// One channel view model is created per model channel, each numbered by its own
			// Sequence.
			foreach (Model.Channel channel in _audioPort.Channels)
			{
				AudioChannel_VM audioChannelVM = HardwareVMManager.CreateAudioChannelVM(model, channel, channelDirection, 
					channel.Sequence);
				AudioChannelVMs.Add(audioChannelVM);
			}

		}

	
		#endregion

		#region public/private methods

    private void Stations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      updateAudioPortEnableState();
    }

		public Boolean IsMatch(Model.AudioPort audioPort)
		{
			// The comparison is by reference, so only the exact model instance this was built from
			// matches.
			if (_audioPort != audioPort)
			{
				return false;
			}

			return true;
		}

		public void SetLinkedBlock(Block_VM blockVM)
		{
			BlockVM = blockVM;

			if (_blockVM != null)
			{
				// Selection is copied immediately, and the observer keeps IsWorkspaceBlockSelected
				// in step afterwards.
				IsWorkspaceBlockSelected = _blockVM.IsSelected;

				_observerBlockVM = new PropertyObserver<Block_VM>(_blockVM)
				.RegisterHandler(n => n.IsSelected, n => { IsWorkspaceBlockSelected = n.IsSelected; });

				// For any block type other than these three, the palette shows the block's name
				// and block renames are copied into the port name. The three listed types keep the
				// port's own name and drop any name observer.
				if (BlockVM.Type != BLOCK_TYPE.GAINSHARE_AUTO_MIXER &&
						BlockVM.Type != BLOCK_TYPE.ROOM_COMBINE_PROCESSOR &&
						BlockVM.Type != BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER)
				{
					PaletteNameVM = BlockVM.NameVM;

					_observerBlockName = new PropertyObserver<Name_VM>(_blockVM.NameVM)
					.RegisterHandler(n => n.Name, n => { PortNameVM.Name = n.Name; });
				}
				else
				{
					PaletteNameVM = PortNameVM;

					if (_observerBlockName != null)
					{
						_observerBlockName.UnregisterHandler(n => n.Name);
						_observerBlockName = null;
					}
				}

			}
			else
			{
				_observerBlockVM = null;
			}
		}

		void blockTypeIdChanged(uint blockTypeID)
		{
			// For example, ID 0 hides the port, 47 makes it visible and cascade-capable, and 12
			// makes it visible only.
			IsVisibleToUser = (blockTypeID != 0);
			
			CanAddAsCascadeInput = (blockTypeID == 47);
		}

		void setLinkedNode(Model.Node node)
		{
			_node = node;

			if (_node != null)
			{
				IsUsedOnWorkspace = true;
			}
			else
			{
				IsUsedOnWorkspace = false;
				IsWorkspaceBlockSelected = false;				
			}

			// This is set explicitly so the two flags stay inverses even when IsUsedOnWorkspace
			// did not change and its setter skipped the update.
			IsNOTUsedOnWorkspace = !IsUsedOnWorkspace;
		}

		ElsalixCursorType getBlockCursorType()
		{
			// The default of 0 applies while the port is on the workspace. An unused INPUT port
			// gets DragSource, and any other direction gets DraggingItem.
			ElsalixCursorType retVal = 0;
			
			if (_isNOTUsedOnWorkspace == true)
			{
				retVal = Direction == CHANNEL_DIRECTION.INPUT ? ElsalixCursorType.DragSource : ElsalixCursorType.DraggingItem;
			}

			return retVal;
		}

		void updateAudioPortEnableState()
		{
			if (_audioPort.ConfigManager == null)
			{
				return;
			}

			// The port stays enabled below 32 stations; for example, 31 stations keeps it enabled
			// and 32 disables it.
			IsEnabled = _audioPort.ConfigManager.PagingManager.Stations.Count < 32;
		}
	

		#endregion

		#region IDragSource Members

		public void StartDrag(DragSourceInfo dragSourceInfo)
		{
			// The drag is marked as a move that carries this port view model under the
			// ProcessingPalette_IOBlocks name.
			dragSourceInfo.Operation = DragDropOp.Move;
			dragSourceInfo.Name = "ProcessingPalette_IOBlocks";
			dragSourceInfo.Data = this;

			VMLocator.MainStatic.IsDragInProgress = true;

			// A cascade-capable port announces itself as the message parameter, and EndDrag sends
			// the same message with null to clear it.
			if (CanAddAsCascadeInput)
			{
				MessagingPayload payload = new MessagingPayload();
				payload.Parameter = this;
				VMLocator.MainStatic.UIMessenger.Send(payload, "Drag Drop State Change");
			}
		}

		public void EndDrag(DragSourceInfo dragSourceInfo)
		{
			VMLocator.MainStatic.IsDragInProgress = false;

			if (CanAddAsCascadeInput)
			{
				MessagingPayload payload = new MessagingPayload();
				payload.Parameter = null;
				VMLocator.MainStatic.UIMessenger.Send(payload, "Drag Drop State Change");
			}
		}

		#endregion
	}
}
