using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
	/// <summary>
	/// Workspace Control Class
	/// </summary>
	public partial class ProcessingWorkspaceControl : UserControl
	{
		//=====================================================================
		// Member Variables
		//=====================================================================
		private ProcessingWorkspace_VM _processingWorkspaceVM;
		private ProcessingCanvas _processingCanvas = null;
		private WiringAdorner _wiringAdorner = null;
		private AdornerLayer _adornerLayer = null;
		private PropertyObserver<ProcessingWorkspace_VM> _observer;
		/// <summary>
		/// Set on the first Loaded. Loaded can fire again each time the control re-enters the
		/// visual tree, and this stops the observer and key handlers from being registered twice.
		/// </summary>
		private bool _loadedEventCalled = false;


		//=====================================================================
		// Dependency Properties
		//=====================================================================
		#region IsBirdsEye Dependency Property
		public static readonly DependencyProperty IsBirdsEyeProperty =
				DependencyProperty.Register(
					"IsBirdsEye",
					 typeof( bool ),
					 typeof( ProcessingWorkspaceControl ), new FrameworkPropertyMetadata( false, OnIsBirdsEyeChanged ) );

		[Category("Elsalix"), Bindable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public bool IsBirdsEye
		{
			get { return (bool)GetValue( IsBirdsEyeProperty ); }
			set { SetValue( IsBirdsEyeProperty, value ); }
		}
		
		/// <summary>
		/// Pushes the new value into the selector, which has no change notification of its own.
		/// </summary>
		private static void OnIsBirdsEyeChanged( DependencyObject source, DependencyPropertyChangedEventArgs e )
		{
			ProcessingWorkspaceControl control = source as ProcessingWorkspaceControl;
			if( control != null )
			{
				control.setTemplateSelectors();
			}
		}
		#endregion IsBirdsEye Dependency Property
		

		//=====================================================================
		// Constructors
		//=====================================================================
		public ProcessingWorkspaceControl()
			:base()
		{
			// initialize
			InitializeComponent();

			// set the name scope, this fixes the issue with binding across scope
			NameScope.SetNameScope( _contextmenu, NameScope.GetNameScope( this ) );

			// set our DataTemplateSelector up
			setTemplateSelectors();

			// register for this event to do things that we couldn't do in the constructor prior to now
			this.Loaded += ProcessingWorkspaceControl_Loaded;
		}
		
		private void ProcessingWorkspaceControl_Loaded( object sender, RoutedEventArgs e )
		{
			// prevents creation six times!!!
			if( _loadedEventCalled ) return;
			_loadedEventCalled = true;
			
			// DataContext is read only once, so a later DataContext change is not followed by the
			// observer or by wireModeChanged.
			_processingWorkspaceVM = this.DataContext as ProcessingWorkspace_VM;
			_observer = new PropertyObserver<ProcessingWorkspace_VM>( _processingWorkspaceVM )
				.RegisterHandler(n => n.IsInWireMode, n => wireModeChanged(n.IsInWireMode));

			// Key handling is wired only when the direct parent is a WorkspaceNavControl.
			// Otherwise Escape and Shift/Ctrl release do nothing here.
			WorkspaceNavControl parent = this.Parent as WorkspaceNavControl;
			if( parent != null )
			{
				// register for key down events
				parent.OnWorkspaceKeyDown += ProcessingWorkspaceControl_KeyDown;
				parent.OnWorkspaceKeyUp += ProcessingWorkspaceControl_KeyUp;
			}
			
			// specify what the payload size is
			NavigationManager_VM navManager = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;
			// Uses the shared workspace view model from VMLocator, not the DataContext read above.
			if( navManager != null )
			{
				//We want the change to automatically happen, as we don't know exactly what the full navigation area is otherwise.
				navManager.WorkspaceBoundarySize = new Size( 32000, 32000 );
			}
		}

		private void ProcessingWorkspaceControl_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.Key == Key.Escape )
			{
				// cancel workspace key events 
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.CancelWire(false);
			}
		}
		
		private void ProcessingWorkspaceControl_KeyUp( object sender, KeyEventArgs e )
		{
			// Releasing either Shift or Ctrl cancels with true, while Escape on key down cancels
			// with false.
			if( e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl )
			{
				// cancel workspace key events 
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.CancelWire(true);
			}
		}


		//=====================================================================
		// Private Methods
		//=====================================================================
		private void setTemplateSelectors()
		{
			// The selector comes from XAML. If it is not a ProcessingTemplateSelector, the birds
			// eye flag is silently not applied.
			ProcessingTemplateSelector templateSelector = _itemscontrolProcessing.ItemTemplateSelector as ProcessingTemplateSelector;

			if( templateSelector != null )
			{
				templateSelector.IsBirdsEyeView = IsBirdsEye;
			}
		}

		private void wireModeChanged( bool isInWiringMode )
		{
			if( IsBirdsEye == true )
			{
				//do birds eye specefics (the birds eye control views don't need to be the workspace control to display)
				return;
			}
			
			//using a visual targetted search to find the processing canvas moved this terribly inefficient iteration off the UI thread. We don't hang on start up anymore (that was something like .2 seconds of hanging!)
			if( _processingCanvas == null )
			{
				// Found on the first wire mode change and cached. It stays null if the items panel
				// has not been generated yet, so the search repeats next time.
				_processingCanvas = getProcessingCanvas( _itemscontrolProcessing );
				if( _processingCanvas != null )
				{
					_adornerLayer = AdornerLayer.GetAdornerLayer( _processingCanvas );
				}
			}

			if( isInWiringMode == true )
			{
				// create the adorner
				_wiringAdorner = new WiringAdorner( _processingCanvas, _processingWorkspaceVM.WiringStartPoint );

				if( _wiringAdorner != null )
				{
					// Capture keeps mouse input on the adorner while the wire is dragged outside
					// it.
					if( _wiringAdorner.IsMouseCaptured == false )
					{
						_wiringAdorner.CaptureMouse();
					}

					_adornerLayer.Add( _wiringAdorner );
				}

			}
			else
			{
				if( _wiringAdorner != null )
				{
					if( _wiringAdorner.IsMouseCaptured == true )
					{
						_wiringAdorner.ReleaseMouseCapture();
					}

					_adornerLayer.Remove( _wiringAdorner );
				}
			}
		}

		/// <summary>
		/// Depth-first search of the visual tree. Returns the first ProcessingCanvas found, or null
		/// if there is none.
		/// </summary>
		private ProcessingCanvas getProcessingCanvas( Visual visual )
		{
			for( int childIndex = 0; childIndex < VisualTreeHelper.GetChildrenCount( visual ); childIndex++ )
			{
				Visual childVisual = VisualTreeHelper.GetChild( visual, childIndex ) as Visual;

				if( childVisual != null )
				{
					if( childVisual is ProcessingCanvas )
					{
						return childVisual as ProcessingCanvas;
					}
					else
					{
						object canvas = getProcessingCanvas( childVisual );

						if( canvas != null && canvas is ProcessingCanvas )
						{
							return canvas as ProcessingCanvas;
						}
					}
				}
			}

			return null;
		}
	}
}
