/*
 * Binds a channel-index parameter to a list of node selections on one side of a block, inputs or
 * outputs. Two observers keep Parameter.RealValue and Channels.CurrentVmIndex in step in both
 * directions, converting between float and int. When the parameter has an active link, each
 * selection is named from the link's selector items by position, and new items are tracked while
 * the link stays active. Deleting the block detaches the link handlers.
 */
using System;
using System.Collections.Specialized;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors
{
	internal class NodeSelector_VM : Controllable_VM
	{
		// Constants
		private const int	_channelIndexECMIndex		= 0;
		
		// Private Variables
		private Block_VM						_blockVM;
		private Parameter						_channelIndex;
		private PropertyObserver<Parameter>		_observerParameter;
		private PropertyObserver<Collection_VM<Node_VM>> _observerCollection;
		private Link							_activeLink;
		private bool							_hasActiveLink;
		private double							_verticalOffset;
		
		#region Constructors
		public NodeSelector_VM( Block_VM blockVM, Parameter channelIndex, bool inputs ) 
			: base( channelIndex )
		{
			_channelIndex = channelIndex;
			_blockVM = blockVM;

			if( inputs )
			{
				// Each node is wrapped by createSelectionVM, so every item in Channels.ItemVMs is
				// a Selection_VM.
				Channels = new Collection_VM<Node_VM>( _blockVM.InputNodes, createSelectionVM );
			}
			else
			{
				Channels = new Collection_VM<Node_VM>( _blockVM.OutputNodes, createSelectionVM );
			}

			// Convert.ToInt32 rounds a float to the nearest integer with halves going to even: 2.0
			// gives index 2, and 2.5 also gives 2.
			Channels.CurrentVmIndex = Convert.ToInt32( _channelIndex.RealValue );

			_observerCollection = new PropertyObserver<Collection_VM<Node_VM>>( Channels )
				.RegisterHandler( n => n.CurrentVmIndex, n => _channelIndex.RealValue = Convert.ToSingle( n.CurrentVmIndex ) );
			
			// Set before the parameter observer is registered, so names for an already active link
			// are applied once here.
			ActiveLink = _channelIndex.ActiveLink;

			_observerParameter = new PropertyObserver<Parameter>( _channelIndex )
				.RegisterHandler( n => n.RealValue, n => { Channels.CurrentVmIndex = Convert.ToInt32( n.RealValue ); } )
				.RegisterHandler( n => n.ActiveLink, n => { ActiveLink = n.ActiveLink; } );

			_blockVM.Block.OnObjectDeleted += _blockVM_OnObjectDeleted;
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// The collection must hold Node_VM objects, since the cast throws on any other type.
		/// </summary>
		private IMatchable createSelectionVM( object viewModelObject )
		{
			return new Selection_VM( (Node_VM) viewModelObject );
		}
		#endregion
		#region Accessor Properties
		public Collection_VM<Node_VM>	Channels		{ get; private set; }

		/// <summary>
		/// Values must be SelectorLink or null, because the setter casts both the old and the new
		/// link. The old link is detached before the field changes, and HasActiveLink is derived
		/// from the new value.
		/// </summary>
		public Link		ActiveLink
		{
			get{ return _activeLink; }
			set
			{
				if( value != _activeLink )
				{
					changeActiveLink( (SelectorLink)_activeLink, (SelectorLink)value );
					_activeLink = value;
					RaisePropertyChanged( "ActiveLink" );
					HasActiveLink = ( ActiveLink != null );
				}
			}
		}

		public bool HasActiveLink
		{
			get{ return _hasActiveLink; }
			set
			{
				if( value != _hasActiveLink )
				{
					_hasActiveLink = value;
					RaisePropertyChanged( "HasActiveLink" );
                }
			}
		}

		public double VerticalOffset
		{
			get{ return _verticalOffset; }
			set
			{
				if( value != _verticalOffset )
				{
					_verticalOffset = value;
					RaisePropertyChanged( "VerticalOffset" );
				}
			}
		}
		#endregion
		#region Event Handling
		/// <summary>
		/// The link's handler is removed and this handler unsubscribes itself, so a deleted block
		/// leaves no subscriptions behind.
		/// </summary>
		private void _blockVM_OnObjectDeleted( object sender )
		{
			changeActiveLink( (SelectorLink)_activeLink, null );

			_blockVM.Block.OnObjectDeleted -= _blockVM_OnObjectDeleted;
		}

		/// <summary>
		/// Only Add is handled: each new item is found by its position in the list and names the
		/// selection at the same index. Items past the last channel are ignored.
		/// </summary>
		private void SelectorItems_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			SelectorItemList selectorList = (SelectorItemList) sender;
			var index = 0;

			if( e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null )
			{
				foreach( SelectorItem item in e.NewItems )
				{
					index = selectorList.IndexOf( item );
					if( index < Channels.ItemVMs.Count )
					{
						Selection_VM selectionVM = (Selection_VM) Channels.ItemVMs[index];
						if( selectionVM != null )
						{
							selectionVM.NameVM = new Name_VM( item );
						}
					}
				}
			}
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Names from the old link are cleared and its handler removed; new names are then assigned
		/// by index. For example, with 4 channels and 3 items, channels 0 to 2 are named and
		/// channel 3 gets no name from the link.
		/// </summary>
		private void changeActiveLink( SelectorLink oldLink, SelectorLink newLink )
		{
			var index = 0;

			if( oldLink != null )
			{
				// Remove the handlers on the collection change
				oldLink.SelectorItems.CollectionChanged -= SelectorItems_CollectionChanged;

				foreach( Selection_VM selectorVM in Channels.ItemVMs )
				{
					selectorVM.NameVM = null;
				}
			}
			
			if( newLink != null )
			{
				index = 0;
				foreach( Selection_VM item in Channels.ItemVMs )
				{
					if( index < newLink.SelectorItems.Count )
					{
						item.NameVM = new Name_VM( newLink.SelectorItems[index] );
					}
					index++;
				}
				newLink.SelectorItems.CollectionChanged += SelectorItems_CollectionChanged;
			}
		}
		#endregion
	}
}
