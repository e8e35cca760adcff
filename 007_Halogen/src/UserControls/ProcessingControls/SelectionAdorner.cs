using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
	/// <summary>
	/// This is used for rubber band selection in the Processing Workspace Window
	/// </summary>
	public class SelectionAdorner : Adorner
	{
		//=====================================================================
		// Member Variables
		//=====================================================================
		private ProcessingCanvas	_processingCanvas;
		private Pen					_rubberbandPen;
		private Point?				_startPoint;
		/// <summary>
		/// Null until the first move with the left button down, so nothing is drawn before that.
		/// </summary>
		private Point?				_endPoint;


		//=====================================================================
		// Default Constructor
		//=====================================================================
		public SelectionAdorner( ProcessingCanvas ProcessingCanvas, Point? dragStartPoint )
			: base( ProcessingCanvas )
		{
			//setup
			_processingCanvas = ProcessingCanvas;
			_startPoint = dragStartPoint;

			//pen for the rubberband
			_rubberbandPen = new Pen( (Brush)RH.Get( "RFUI.Brush.Selection_Border" ), 1 );
		}
		
		
		//=====================================================================
		// Private Methods
		//=====================================================================
		#region Private Methods
		// handle mouse moves
		protected override void OnMouseMove( System.Windows.Input.MouseEventArgs e )
		{
			// have to do this - don't know why yet
			if( ( e.LeftButton == MouseButtonState.Pressed ) )
			{
				// Capturing makes later moves and the button release still arrive here when the
				// pointer leaves the adorner.
				if( this.IsMouseCaptured == false )
				{
					this.CaptureMouse();
				}

				// store end point
				_endPoint = e.GetPosition( this );

				// update selection
				UpdateSelection();

				// force redraw
				this.InvalidateVisual();
			}
			else
			{
				if( this.IsMouseCaptured == true )
				{
					this.ReleaseMouseCapture();
				}
			}

			// mark as handled
			e.Handled = true;
		}

		// handle mouse button up
		protected override void OnMouseUp( MouseButtonEventArgs e )
		{
			// Mouse up ends the drag. The adorner removes itself, so each rubber band drag needs a
			// new instance.
			if( this.IsMouseCaptured == true )
			{
				this.ReleaseMouseCapture();
			}

			// rubberband selection is over, remove adorner
			AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer( _processingCanvas );
			if( adornerLayer != null )
			{
				adornerLayer.Remove( this );
			}

			// mark as handled
			e.Handled = true;
		}

		// handle rendering
		protected override void OnRender( DrawingContext dc )
		{
			// call base
			base.OnRender( dc );

			// draw transparent rectangle (mouse capture all)
			dc.DrawRectangle( Brushes.Transparent, null, new Rect( RenderSize ) );

			// Rect normalizes the two corners, so dragging in any direction works. Start (50,40)
			// and end (10,10) give X=10, Y=10, Width=40, Height=30.
			if( _startPoint.HasValue && _endPoint.HasValue )
			{
				// draw the rubberband
				dc.DrawRectangle( (Brush)RH.Get( "RFUI.Brush.Selection_Fill" ), _rubberbandPen, new Rect( _startPoint.Value, _endPoint.Value ) );
			}
		}
		
		// update selection
		private void UpdateSelection()
		{
			//checking a blocks width as it then accounts for the room translations that are due to happen. We dont want to select a wall by itself
			double gridLock = ProcessingUtil.GetGridUnits();
			// Blocks are trimmed by one grid unit on each side. With gridLock 10, a slot at X=100
			// Width=80 is tested as X=110 Width=60.
			double wallEdge = gridLock * 2;

			// get visible boundary
			Rect visibleBoundary = new Rect( _startPoint.Value, _endPoint.Value );

			// loop through items
			Rect rectChild;
			// Every canvas child must be a ContentPresenter whose Content is a
			// BaseProcessingItem_VM, otherwise the casts throw. Items not fully inside the band
			// are removed on every move, including ones selected before the drag.
			foreach( ContentPresenter child in _processingCanvas.Children )
			{
				// get child rect
				rectChild = LayoutInformation.GetLayoutSlot( child );

				if( child.Content is Block_VM )
				{
					rectChild.X += gridLock;
					rectChild.Width -= wallEdge;
				}

				// does canvas boundary contain rect?
				if( visibleBoundary.Contains( rectChild ) == true )
				{
					// get child as processing item view model
					BaseProcessingItem_VM processingItemViewModel = (BaseProcessingItem_VM)child.Content;

					// add every time more to keep multiple selected, this is added for ctrl+left mouse rubberbanding. Will only every add pressence if registration isn't active to avoid "flickering" blocks and it accounts for the general visuals by itself.
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection( processingItemViewModel, true );
				}
				else
				{
					// get child as processing item view model
					BaseProcessingItem_VM processingItemViewModel = (BaseProcessingItem_VM)child.Content;

					// remove from selection
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection( processingItemViewModel );
				}
			}
		}
		#endregion Private Methods
	}
}
