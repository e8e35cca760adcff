/*
 * Picks a DataTemplate for each processing item by two keys: whether bird's-eye view is on, and
 * whether the item is a room-combine block, another block or a wire. The six template properties
 * are plain setters, filled in by whoever declares the selector, and IsBirdsEyeView is pushed in
 * by ProcessingWorkspaceControl whenever its IsBirdsEye dependency property changes.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
	/// <summary>
	/// This template selector allows us to switch between the regular non birds eye view dataTemplates and the birds eye data templates (I tried to be cute in XAML with triggers but it was innefective)
	/// </summary>
	public class ProcessingTemplateSelector : DataTemplateSelector 
	{
		//=====================================================================
		// Member Variables
		//=====================================================================
		private DataTemplate	_workspaceBlockTemplate;
		private DataTemplate	_workspaceRoomCombineBlockTemplate;
		private DataTemplate	_birdsEyeBlockTemplate;
		private DataTemplate	_birdsEyeRoomCombineBlockTemplate;
		private DataTemplate	_workspaceWireTemplate;
		private DataTemplate	_birdsEyeWireTemplate;
		/// <summary>
		/// Read only inside SelectTemplate, so changing it affects items that are templated after
		/// the change, not templates already applied.
		/// </summary>
		private bool			_isBirdsEyeView;


		//=====================================================================
		// Public Properties
		//=====================================================================
		public DataTemplate WorkspaceBlockTemplate
		{
			get { return _workspaceBlockTemplate; }
			set { _workspaceBlockTemplate = value; }
		}

		public DataTemplate WorkspaceRoomCombineBlockTemplate
		{
			get { return _workspaceRoomCombineBlockTemplate; }
			set { _workspaceRoomCombineBlockTemplate = value; }
		}

		public DataTemplate BirdsEyeBlockTemplate
		{
			get { return _birdsEyeBlockTemplate; }
			set { _birdsEyeBlockTemplate = value; }
		}

		public DataTemplate BirdsEyeRoomCombineBlockTemplate
		{
			get { return _birdsEyeRoomCombineBlockTemplate; }
			set { _birdsEyeRoomCombineBlockTemplate = value; }
		}

		public DataTemplate WorkspaceWireTemplate
		{
			get { return _workspaceWireTemplate; }
			set { _workspaceWireTemplate = value; }
		}

		public DataTemplate BirdsEyeWireTemplate
		{
			get { return _birdsEyeWireTemplate; }
			set { _birdsEyeWireTemplate = value; }
		}

		public bool IsBirdsEyeView
		{
			get { return _isBirdsEyeView; }
			set { _isBirdsEyeView = value; }
		}
	

		//=====================================================================
		// Public Methods
		//=====================================================================
		public override DataTemplate SelectTemplate( object item, DependencyObject container )
		{
			// Stays null for an item that is not one of the three view-model types, or when the
			// matching template property was never set.
			DataTemplate selectedTemplate = null;

			if( _isBirdsEyeView == true )
			{
				// RoomCombineBlock_VM is tested before Block_VM, so a room-combine block that is
				// also a Block_VM still gets its own template instead of the general block one.
				if( item is RoomCombineBlock_VM )
				{
					selectedTemplate = _birdsEyeRoomCombineBlockTemplate;
				}
				else if( item is Block_VM )
				{
					selectedTemplate = _birdsEyeBlockTemplate;
				}
				else if( item is Wire_VM )
				{
					selectedTemplate = _birdsEyeWireTemplate;
				}
			}
			else
			{
				// Same type order as the bird's-eye branch, but picking the regular workspace
				// templates.
				if( item is RoomCombineBlock_VM )
				{
					selectedTemplate = _workspaceRoomCombineBlockTemplate;
				}
				else if( item is Block_VM )
				{
					selectedTemplate = _workspaceBlockTemplate;
				}
				else if( item is Wire_VM )
				{
					selectedTemplate = _workspaceWireTemplate;
				}
			}

			return selectedTemplate;
		}
		
	}
}
