/*
 * Shows a clickable text link whose label, tooltip and colour follow dependency properties. Static
 * change callbacks push new DisplayName and URL values straight into _textblock, and AltLinkColor
 * swaps in an alternate brush from application resources. When the left button is released over
 * the text, a non-empty URL is opened through GH.StartProcess and the text takes the visited
 * brush. The control then raises the bubbling URLClicked routed event and last runs Command with
 * CommandParameter. Hyperlink_RequestNavigate offers a second launch path that starts a process
 * from the navigation event's Uri.
 */
#region Imported namespaces

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.VelveTia.Utilities;

#endregion

namespace Elsalix.BridaNix.Controls
{

	/// <summary>
	/// Interaction logic for HyperlinkControl.xaml
	/// </summary>
	public partial class HyperlinkControl : UserControl
	{
		#region Dependency Property and CLR Wrapper: DisplayName
		/// <summary>
		/// The callback runs only when the value changes, so the "Hyperlink" default is never
		/// copied into _textblock by this code.
		/// </summary>
		public static readonly DependencyProperty DisplayNameProperty =
			DependencyProperty.Register("DisplayName", typeof(string), typeof(HyperlinkControl),
				new FrameworkPropertyMetadata("Hyperlink",
				new PropertyChangedCallback(OnDisplayNameChanged)));

		[System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Bindable(true), System.ComponentModel.Category("Elsalix")]
		public string DisplayName
		{
			get { return (string)GetValue(DisplayNameProperty); }
			set { SetValue(DisplayNameProperty, value); }
		}

		private static void OnDisplayNameChanged(DependencyObject o,
			DependencyPropertyChangedEventArgs e)
		{
			HyperlinkControl hyperlink = o as HyperlinkControl;
			if (hyperlink != null)
			{
				// Convert.ToString turns a null new value into an empty string, so the text block
				// never receives null.
				hyperlink._textblock.Text = Convert.ToString(e.NewValue);
			}
		}
		#endregion

		public static readonly DependencyProperty AltLinkColorProperty =
			DependencyProperty.Register("AltLinkColor", typeof(bool), typeof(HyperlinkControl),
				new FrameworkPropertyMetadata(false,
				new PropertyChangedCallback(OnAltLinkColorChanged)));

		public bool AltLinkColor
		{
			get { return (bool)GetValue(AltLinkColorProperty); }
			set { SetValue(AltLinkColorProperty, value); }
		}

		private static void OnAltLinkColorChanged(DependencyObject o,
			DependencyPropertyChangedEventArgs e)
		{
			HyperlinkControl hyperlink = o as HyperlinkControl;
			if (hyperlink != null)
			{
				// Only a change to true assigns a brush. TryFindResource returns null rather than
				// throwing when the key is absent.
				if (hyperlink.AltLinkColor)
				{
					hyperlink._textblock.Foreground = (System.Windows.Media.Brush)
						Application.Current.TryFindResource("RFUI.Brush.HyperLinkAlt");
				}
			}
		}

		public static readonly DependencyProperty URLProperty =
			DependencyProperty.Register("URL", typeof(string), typeof(HyperlinkControl),
				new FrameworkPropertyMetadata("",
				new PropertyChangedCallback(OnURLChanged)));

		public string URL
		{
			get { return (string)GetValue(URLProperty); }
			set { SetValue(URLProperty, value); }
		}

		private static void OnURLChanged(DependencyObject o,
			DependencyPropertyChangedEventArgs e)
		{
			HyperlinkControl hyperlink = o as HyperlinkControl;
			if (hyperlink != null)
			{
				// The URL doubles as the tooltip, so an empty URL leaves an empty tooltip string.
				hyperlink._textblock.ToolTip = Convert.ToString(e.NewValue);
			}
		}

		//Create custom event for code to latch onto
		public static readonly RoutedEvent URLClickedEvent = EventManager.RegisterRoutedEvent(
			"URLClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HyperlinkControl));

		//Expose the event for a custom wrapper
		public event RoutedEventHandler URLClicked
		{
			add { AddHandler(URLClickedEvent, value); }
			remove { RemoveHandler(URLClickedEvent, value); }
		}

		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.Register("CommandParameter", typeof(object), typeof(HyperlinkControl),
				new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(ICommand), typeof(HyperlinkControl),
				new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public HyperlinkControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// MouseLeftButtonUp event handler to handle user clicking URLs.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBlock_MouseLeftUp(object sender, MouseButtonEventArgs e)
		{
			// With a null or empty URL the launch and recolouring are skipped, but the routed
			// event and the command below still run.
			if (!String.IsNullOrEmpty(URL))
			{
				GH.StartProcess(URL, true);
				// This lookup starts at the control itself and walks up its resource scopes,
				// unlike the AltLinkColor callback, which searches application resources only.
				_textblock.Foreground = (System.Windows.Media.Brush)
					TryFindResource("RFUI.Brush.HyperLinkVisited");
			}
			//Raise Event
			RaiseEvent(new RoutedEventArgs(URLClickedEvent));

			//Wire Up Event Support
			if (Command != null)
			{
				// Execute is called without checking CanExecute, so the command's enabled state is
				// not consulted on click.
				Command.Execute(CommandParameter);
			}
		}

		private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			if (!String.IsNullOrEmpty(URL))
			{
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
				// Marking the event handled stops it from routing further once the process has
				// been started.
				e.Handled = true;
				_textblock.Foreground = (System.Windows.Media.Brush)
					TryFindResource("RFUI.Brush.HyperLinkVisited");
			}
		}
	}
}
