/*
 * Shows one channel's name and keeps it in step with the wrapped node's Name through an observer.
 * A null node leaves the name empty and registers no observer. IsMatch compares by reference, so
 * only the same node instance matches, or null when no node was given.
 */
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors
{
	public class PriorityChannel_VM : ViewModelBase, IMatchable
	{
		// Private Member Variables
		private PropertyObserver<Node_VM> _observer;
		private Node_VM _nodeVM;
		private string _channelName;
		#region Constructors
		public PriorityChannel_VM( Node_VM nodeVM )
		{
			_channelName = "";
			
			if( nodeVM != null )
			{
				_nodeVM = nodeVM;
				ChannelName = _nodeVM.Name;

				_observer = new PropertyObserver<Node_VM>( nodeVM )
					.RegisterHandler( n => n.Name, n => ChannelName = n.Name );
			}
		}
		#endregion
		#region Accessor Properties
		public string ChannelName
		{
			get
			{
				return _channelName;
			}
			private set
			{
				if( value != _channelName )
				{
					_channelName = value;
					RaisePropertyChanged( "ChannelName" );
				}
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Reference comparison: a different Node_VM with the same name does not match.
		/// </summary>
		public bool IsMatch( object nodeVM )
		{
			if( _nodeVM != nodeVM )
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
