/*
 * Draws one channel node of a processing block and turns mouse gestures on it into wiring requests
 * to the processing workspace. The ChannelDirection dependency property drives the layout: INPUT
 * puts the connector in column 0 with left-aligned text, and any other value mirrors that. On the
 * first Loaded event the control caches its DataContext as a Node_VM and sets up the cursor and
 * remove button; every mouse handler reads that cached view model. A left press on the connector
 * grid captures the mouse, and the release starts a wire, first adding a node when this one is a
 * ghost.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for NodeControl.xaml
    /// </summary>
    public partial class NodeControl : UserControl
    {
        /// <summary>
        /// The callback runs only when the effective value changes, so a node left at
        /// default(CHANNEL_DIRECTION) keeps whatever layout the XAML gives it.
        /// </summary>
        public static readonly DependencyProperty ChannelDirectionProperty = 
            DependencyProperty.Register("ChannelDirection", 
            typeof(CHANNEL_DIRECTION), typeof(NodeControl), 
            new FrameworkPropertyMetadata(default(CHANNEL_DIRECTION),
                OnChannelDirectionChanged));

        /// <summary>
        /// XAML and bindings call SetValue directly and skip this wrapper, so layout logic belongs
        /// in OnChannelDirectionChanged, not in the setter.
        /// </summary>
        [Category("Elsalix")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CHANNEL_DIRECTION ChannelDirection
        {
            get { return (CHANNEL_DIRECTION)GetValue(ChannelDirectionProperty); }
            set { SetValue(ChannelDirectionProperty, value); }
        }

        /// <summary>
        /// Set once in NodeControl_Loaded; it stays null when the DataContext is not a Node_VM, and
        /// then the remove and wiring handlers do nothing.
        /// </summary>
        private Node_VM _nodeVM;
        /// <summary>
        /// Press position in this control's coordinates, the centre of the box checked in
        /// Grid_MouseMove.
        /// </summary>
        private Point _wireStartPosition;
        private bool _readyToStartWire;
        private bool _loadedEventCalled;
        /// <summary>
        /// Half the side of a square around the press point; leaving it on either axis drops the
        /// mouse capture.
        /// </summary>
        private double _hitDistance = 48;

        #region Constructors

        public NodeControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(NodeControl_Loaded);
        }

        #endregion

        #region Called when properties change

        private static void OnChannelDirectionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The as cast gives null for any other DependencyObject, and the change is then
            // ignored.
            NodeControl ncInstance = source as NodeControl;

            if (ncInstance != null)
            {
                if (ncInstance.ChannelDirection == CHANNEL_DIRECTION.INPUT)
                {
                    // The as cast leaves Data null if RH.Get returns something other than a
                    // Geometry.
                    ncInstance._pathNodeConnector.Data = RH.Get("Path.Block.InputNode") as Geometry;
                    ncInstance._gridNodeConnector.Margin = new Thickness(8, 0, 0, 0);
                    // The hit rectangle and remove button always take the column opposite the
                    // connector, so they swap together with it.
                    Grid.SetColumn(ncInstance._gridNodeConnector, 0);
                    Grid.SetColumn(ncInstance._rectangleHit, 2);
                    Grid.SetColumn(ncInstance._imagebuttonRemoveNode, 2);
                    ncInstance._textblockNodeName.TextAlignment = System.Windows.TextAlignment.Left;
                }
                else
                {
                    ncInstance._pathNodeConnector.Data = RH.Get("Path.Block.OutputNode") as Geometry;
                    ncInstance._gridNodeConnector.Margin = new Thickness(0, 0, 8, 0);
                    Grid.SetColumn(ncInstance._gridNodeConnector, 2);
                    Grid.SetColumn(ncInstance._rectangleHit, 0);
                    Grid.SetColumn(ncInstance._imagebuttonRemoveNode, 0);
                    ncInstance._textblockNodeName.TextAlignment = System.Windows.TextAlignment.Right;
                }
            }
        }


        #endregion

        #region Event Handlers

        private void NodeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control is re-added to the tree; this guard
            // keeps setup to one run, so a later DataContext change is not picked up.
            if (_loadedEventCalled)
                return;

            _loadedEventCalled = true;

            _nodeVM = DataContext as Node_VM;

            // The drag cursor is shown only on nodes that allow wiring.
            if(_nodeVM != null && !_nodeVM.NoWiring)
                CursorHelper.SetOnElement(ElsalixCursorType.BlockSlide, _gridNodeConnector);


            if (_nodeVM != null)
            {
                // A ghost node shows a fixed caption and has no remove button.
                if (_nodeVM.IsGhost)
                {
                    _textblockNodeName.Text = SH.Get("String.Processing.GhostNode");
                    _imagebuttonRemoveNode.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _imagebuttonRemoveNode.ImageNormal = RH.Get("Image.Processing.Node.Remove") as ImageSource;
                    _imagebuttonRemoveNode.ImageHot = RH.Get("Image.Processing.Node.Remove_Hot") as ImageSource;
                    _imagebuttonRemoveNode.ImageDown = RH.Get("Image.Processing.Node.Remove_Down") as ImageSource;
                }
            }
        }

        protected void RemoveNode_Click(object sender, RoutedEventArgs e)
        {
            // RemoveNode runs inside ShowBusyCursor.
            if (_nodeVM != null)
                PresentationHelper.ShowBusyCursor(() => _nodeVM.RemoveNode());
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing keeps mouse-move and mouse-up events coming to the grid even when the
            // pointer leaves it.
            _wireStartPosition = e.GetPosition(this);
            (sender as FrameworkElement).CaptureMouse();
            _readyToStartWire = true;
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as FrameworkElement).ReleaseMouseCapture();
            // The capture and flag are always reset before the NoWiring check, so a press on a
            // non-wirable node leaves nothing armed.
            _readyToStartWire = false;

            if (_nodeVM != null && _nodeVM.NoWiring)
                return;


            if (_nodeVM != null)
            {
                if (_nodeVM.IsGhost)
                {
                    // For a ghost, AddNode fills p through ref, and a wire starts at that point
                    // only when AddNode returns true.
                    PresentationHelper.ShowBusyCursor(
                        delegate 
                        {
                            Point p = new Point();

                            if (_nodeVM.AddNode(ref p))
                                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_nodeVM, p);
                        }
                        
                     );
                }
                else
                {
                    // A real node starts the wire from the node itself, with no explicit point.
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_nodeVM);
                }
                // Set only when a view model exists, so parents do not also handle this release.
                e.Handled = true;
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (_readyToStartWire)
            {
                Point currentPosition = e.GetPosition(this);

                // With a press at (100,100), a move to (149,100) exceeds the 48 limit and releases
                // the capture, while (148,148) stays armed; the release then reaches the grid only
                // if the pointer is over it.
                if (currentPosition.X > _wireStartPosition.X + _hitDistance || currentPosition.X < _wireStartPosition.X - _hitDistance ||
                   currentPosition.Y > _wireStartPosition.Y + _hitDistance || currentPosition.Y < _wireStartPosition.Y - _hitDistance)
                {
                    (sender as FrameworkElement).ReleaseMouseCapture();
                    _readyToStartWire = false;
                }
            }
        }

        private void Text_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_nodeVM != null)
            {
                if (_nodeVM.IsGhost)
                {
                    PresentationHelper.ShowBusyCursor(
                        delegate
                        {
                            Point p = new Point();
                            // A click on the caption adds the ghost's node but, unlike the
                            // connector release, does not start a wire even if AddNode succeeds.
                            _nodeVM.AddNode(ref p);
                        }
                     );
                }
                e.Handled = true;
            }
        }


        #endregion
    }
}
