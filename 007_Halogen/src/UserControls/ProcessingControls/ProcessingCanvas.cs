using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
	/// <summary>
    /// ProcessingCanvas
    /// </summary>
	public class ProcessingCanvas : Canvas
	{
		//=====================================================================
        // Member Variables
        //=====================================================================
		private DependencyObject		_hitTestResult = null;
		/// <summary>
		/// Holds the canvas point where a rubberband press began; null while no rubberband
		/// selection is in progress.
		/// </summary>
		private Point?					_rubberbandSelectionStartPoint = null;

		private double					_defaultPayloadWidth = 800;
		private double					_defaultPayloadHeight = 600;

		/// <summary>
		/// Upper bounds used as the starting minimum when measuring children, and halved as the
		/// payload origin of an empty canvas.
		/// </summary>
		private double					_maxCanvasX = 32000;
		private double					_maxCanvasY = 32000;

		private double					_gridUnits_Half = ProcessingUtil.GetGridUnits_Half();


        //=====================================================================
        // Constructor
        //=====================================================================
		#region Constructor
		public ProcessingCanvas()
            : base()
        {
			// global message registration
			VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>( this, "Update Processing Layout", handleUpdateProcessingMessage );

	        this.Unloaded += new RoutedEventHandler(ProcessingCanvas_Unloaded);
        }
		#endregion
		

		//=====================================================================
		// Public Methods
		//=====================================================================
		#region Public Methods
		public Point GetWiringSnapPosition( Point pointMouse, Point pointLastPosition )
		{
			// check for valid input terminal
			Point		pointJoint = new Point( 0, 0 );
			NodeControl nodeControl = null;
			Node_VM		nodeAtHitTest = IsMouseOverNode( pointMouse, ref nodeControl );

			// The snap point is recomputed only when the hovered node changes or no node is
			// hovered; staying over the same node keeps pointLastPosition.
			if( nodeAtHitTest != VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode )
			{
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode = nodeAtHitTest;

				if( nodeAtHitTest != null )
				{
					if( nodeAtHitTest.IsGhost == false )
					{
						//wire tips to the actual node
						pointJoint.X = ProcessingUtil.GridUnitsToPixels( nodeAtHitTest.NodeX ) + _gridUnits_Half;
						pointJoint.Y = ProcessingUtil.GridUnitsToPixels( nodeAtHitTest.NodeY ) + _gridUnits_Half;
					}
					else if( nodeControl != null )
					{
						//wire tips to the edge of the block, not in the middle of the node since it doesnt exist yet.
						double	edgeOffset = 8;

						// A ghost tip sits 8 pixels in from the node control's left edge for
						// inputs, or its right edge for outputs, and 8 pixels down, translated
						// into canvas coordinates.
						double pixelEdge = nodeAtHitTest.Direction == CHANNEL_DIRECTION.INPUT ? edgeOffset : (nodeControl.ActualWidth - edgeOffset);
						double pixelCenter = edgeOffset;

						pointJoint = nodeControl.TranslatePoint( new Point( pixelEdge, pixelCenter ), this );
					}
				}
				else
				{
					pointJoint.X = ProcessingUtil.PixelsToGridUnitBoundary( pointMouse.X ) + _gridUnits_Half;
					pointJoint.Y = ProcessingUtil.PixelsToGridUnitBoundary( pointMouse.Y ) + _gridUnits_Half;
				}
			}
			else if( nodeAtHitTest == null )
			{
				// limit movement to the visible area
				NavigationManager_VM navVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

				// Offsets and container size are divided by the scale factor to get canvas
				// coordinates. With WS_OffsetX -400, scale 2 and width 1000, the visible span is
				// 200 to 700.
				double offsetX = navVM.WS_OffsetX / navVM.WS_ScaleFactor;
				double offsetY = navVM.WS_OffsetY / navVM.WS_ScaleFactor;

				double visibleX = navVM.WS_ContainerSize.Width / navVM.WS_ScaleFactor;
				double visibleY = navVM.WS_ContainerSize.Height / navVM.WS_ScaleFactor;

				Rect visibleWorldspaceRect = new Rect( -offsetX, -offsetY, visibleX, visibleY );

				// A pointer outside that span is pulled half a grid unit inside the nearest edge
				// before snapping, so the tip stays on screen.
				if( visibleWorldspaceRect.Contains( pointMouse ) == false )
				{
					// limit x,ys
					if( pointMouse.X < visibleWorldspaceRect.Left )
					{
						pointMouse.X = visibleWorldspaceRect.Left + _gridUnits_Half;
					}
					else if( pointMouse.X > visibleWorldspaceRect.Right )
					{
						pointMouse.X = visibleWorldspaceRect.Right - _gridUnits_Half;
					}

					if( pointMouse.Y < visibleWorldspaceRect.Top )
					{
						pointMouse.Y = visibleWorldspaceRect.Top + _gridUnits_Half;
					}
					else if( pointMouse.Y > visibleWorldspaceRect.Bottom )
					{
						pointMouse.Y = visibleWorldspaceRect.Bottom - _gridUnits_Half;
					}
				}

				pointJoint.X = ProcessingUtil.PixelsToGridUnitBoundary( pointMouse.X ) + _gridUnits_Half;
				pointJoint.Y = ProcessingUtil.PixelsToGridUnitBoundary( pointMouse.Y ) + _gridUnits_Half;
			}
			else
			{
				pointJoint = pointLastPosition;
			}

			return pointJoint;
		}
		
		public HitTestResultBehavior HitTestForNodeOrBlock( HitTestResult result )
		{
			HitTestResultBehavior hit = HitTestResultBehavior.Continue;

			// Reaching the bare canvas ends the test. A hit on anything outside a node or block
			// lets the test move on to the visuals below.
			if( result.VisualHit is ProcessingCanvas )
			{
				hit = HitTestResultBehavior.Stop;
			}
			else
			{
				DependencyObject parent = VisualTreeHelper.GetParent( result.VisualHit );

				// Walks up to the nearest NodeControl or ProcessingBlock, so a node inside a block
				// is reported as the node.
				while( parent != null && parent is NodeControl == false && parent is ProcessingBlock == false )
				{
					parent = VisualTreeHelper.GetParent( parent );
				}

				if( parent != null )
				{
					if( parent is NodeControl || parent is ProcessingBlock )
					{
						_hitTestResult = parent;
						hit = HitTestResultBehavior.Stop;
					}
				}
			}

			return hit;
		}

		public HitTestFilterBehavior HitTestForVisibilityFilter( DependencyObject dependencyObject )
		{
			if( dependencyObject is FrameworkElement )
			{
				// Hidden or collapsed elements and their children cannot be hit.
				if( ( dependencyObject as FrameworkElement ).IsVisible == false )
				{
					return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
				}
			}

			return HitTestFilterBehavior.Continue;
		}

		public Node_VM IsMouseOverNode( Point pointMouse, ref NodeControl nodeControl )
		{
			Node_VM node_VM = null;
			// Reset first because the callback only writes on a match.
			_hitTestResult = null;

			VisualTreeHelper.HitTest(
				this,
				HitTestForVisibilityFilter,
				HitTestForNodeOrBlock,
					new PointHitTestParameters(
					pointMouse ) );

			if( _hitTestResult is NodeControl )
			{
				nodeControl = _hitTestResult as NodeControl;
				node_VM = nodeControl.DataContext as Node_VM;
			}
			else if( _hitTestResult is ProcessingBlock )
			{
				//get the block that we're over, and find the first available node (input or output depending)
				Block_VM block = ( _hitTestResult as ProcessingBlock ).DataContext as Block_VM;

				// A block yields a node only while a wire is being drawn from another block. An
				// output start picks the first free input, and an input start picks the first free
				// output.
				if( block != null && VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode != null
					&& block != VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode.NodeGroupVM.BlockVM )
				{
					if( VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode.Direction == CHANNEL_DIRECTION.OUTPUT )
					{
						node_VM = block.GetFirstAvailableInputNode();
					}
					else
					{
						node_VM = block.GetFirstAvailableOutputNode();
					}
				}

				//ok, but if this is a "ghost" node, we don't have an actual node control yet, so we'll do our best to find the right approximate position for it and return a null nodeControl
				if( node_VM != null && node_VM.IsGhost == true )
				{
					nodeControl = getMatchingNodeControl( ( _hitTestResult as Visual ), node_VM );

					if( nodeControl == null )
					{
						node_VM = null;
					}
				}

			}

			return node_VM;
		}
	
		#endregion Public Methods
		

		//=====================================================================
		// Private Methods
		//=====================================================================
		#region Private Methods
		private void ProcessingCanvas_Unloaded(object sender, RoutedEventArgs e)
		{
			VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>( this, handleUpdateProcessingMessage );
		}

		/// <summary>
		/// A rubberband starts only when the press lands on the canvas itself, and it clears the
		/// selection; a press on any child cancels it.
		/// </summary>
		protected override void OnMouseDown( MouseButtonEventArgs e )
		{
			// base call
			base.OnMouseDown( e );
			
			// which is equal to the actual processing canvas?
			if( e.Source == this )
			{
				// then we'll do rubberband selection
				_rubberbandSelectionStartPoint = e.GetPosition( this );

				// clear all selection to start
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();
			}
			else
			{
				// cancel rubberband selection
				_rubberbandSelectionStartPoint = null;
			}
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// base call
			base.OnMouseMove( e );

			if( e.LeftButton != MouseButtonState.Pressed )
			{
				_rubberbandSelectionStartPoint = null;
			}

			if( _rubberbandSelectionStartPoint.HasValue )
			{
				// Create the rubberband adorner
				AdornerLayer	layer = AdornerLayer.GetAdornerLayer( this );
				if( layer != null )
				{
					SelectionAdorner adorner = new SelectionAdorner( this, _rubberbandSelectionStartPoint );

					if( adorner != null )
					{
						layer.Add( adorner );
					}
				}
			}

			// mark as handled
			e.Handled = true;
		}

		protected override Size MeasureOverride( Size constraint )
		{
			// calculate the visible area per the workspace
			NavigationManager_VM navVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

			// determine how wide and tall to set the payload area
			Size visibleSize;
			// Returns the children's bounding size, each child padded by borderOffset on all
			// sides, but never below 800 by 600. The origin and size are also published to the
			// navigation view model.
			if( this.InternalChildren.Count > 0 )
			{
				double minx = _maxCanvasX;
				double maxx = 0;
				double miny = _maxCanvasY;
				double maxy = 0;
				double borderOffset = 5;

				// loop through relevent children
				foreach( UIElement child in this.InternalChildren )
				{
					// get first, to filter out whereas we indicate so
					double childPosX = Canvas.GetLeft( child ) - borderOffset;
					double childPosY = Canvas.GetTop( child ) - borderOffset;
					// An unset Canvas.Left or Top is NaN and counts as 0. A child at (100,40)
					// measuring 120 by 60 spans (95,35) to (225,105).
					childPosX = double.IsNaN( childPosX ) ? 0 : childPosX;
					childPosY = double.IsNaN( childPosY ) ? 0 : childPosY;

					// check minx
					if( childPosX < minx )
					{
						minx = childPosX;
					}

					// check miny
					if( childPosY < miny )
					{
						miny = childPosY;
					}

					// finish measure
					child.Measure( constraint );

					// get desired size
					Size childDesiredSize = child.DesiredSize;
					if( double.IsNaN( childDesiredSize.Width ) == false && double.IsNaN( childDesiredSize.Height ) == false )
					{
						childDesiredSize.Width  += borderOffset * 2;
						childDesiredSize.Height += borderOffset * 2;

						// check maxx
						maxx = Math.Max( maxx, childPosX + childDesiredSize.Width );

						// check maxy
						maxy = Math.Max( maxy, childPosY + childDesiredSize.Height );
					}
				}

				//ok, now that we know the max/min of the various child locations, we can determine where the about to be visible area will be
				visibleSize = new Size( Math.Max( maxx - minx, _defaultPayloadWidth ), Math.Max( maxy - miny, _defaultPayloadHeight ) );

				//set values through the interface
				if( navVM != null )
				{
					//left/top corner of the visible area currently
					navVM.WorkspacePayloadOrigin = new Point( minx, miny );

					//W/H of the visible area
					navVM.WorkspacePayloadSize = visibleSize;
				}
			}
			else
			{
				//nothing is on the screen, but we'll create some imaginary payload area anyway for when/if blocks get added.
				visibleSize = new Size( _defaultPayloadWidth, _defaultPayloadHeight );
				if( navVM != null )
				{
					// An empty canvas places its payload at the centre, (16000,16000).
					navVM.WorkspacePayloadOrigin = new Point( _maxCanvasX / 2, _maxCanvasY / 2 );
					navVM.WorkspacePayloadSize = visibleSize;
				}
			}

			return ( visibleSize );
		}

		/// <summary>
		/// Each Update Processing Layout message triggers a new measure, which republishes the
		/// payload area.
		/// </summary>
		private void handleUpdateProcessingMessage( MessagingPayload payload )
		{
			//generically, do a measure pass after every transaction
			this.InvalidateMeasure();
		}

		private NodeControl getMatchingNodeControl( Visual visual, Node_VM matchingNode )
		{
			// Depth-first search of every descendant; the first NodeControl bound to matchingNode
			// is returned, or null if there is none.
			for( int childIndex = 0; childIndex < VisualTreeHelper.GetChildrenCount( visual ); childIndex++ )
			{
				Visual childVisual = VisualTreeHelper.GetChild( visual, childIndex ) as Visual;

				if( childVisual != null )
				{
					if( childVisual is NodeControl && ( childVisual as NodeControl ).DataContext == matchingNode )
					{
						return childVisual as NodeControl;
					}
					else
					{
						NodeControl nodeControl = getMatchingNodeControl( childVisual, matchingNode ) as NodeControl;

						if( nodeControl != null && nodeControl is NodeControl && nodeControl.DataContext == matchingNode )
						{
							return nodeControl;
						}
					}
				}
			}

			return null;
		}

		#endregion Private Methods

	}
}
