/*
 * A button-style user control whose caption, command and command parameter are data-bound
 * dependency properties, and which plays a success animation through visual states. Setting
 * IsCommandSuccessful to true runs its change callback, which calls indicateSuccessfulUpdate to
 * switch the control's visual state. The other properties have no callbacks, so the code-behind
 * never reacts to them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
	/// <summary>
	/// Interaction logic for ConfirmationButtonControl.xaml
	/// </summary>
	public partial class ConfirmationButtonControl : UserControl
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
			"Text",
			typeof (string),
			typeof (ConfirmationButtonControl),
			new FrameworkPropertyMetadata(String.Empty));

		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
			"CommandParameter",
			typeof (object),
			typeof (ConfirmationButtonControl),
			new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
			"Command",
			typeof (ICommand),
			typeof (ConfirmationButtonControl),
			new FrameworkPropertyMetadata(null));

		/// <summary>
		/// The change callback fires only when the stored value actually changes. To replay the
		/// success indication, a binding must set the value back to false before setting it to true
		/// again.
		/// </summary>
		public static readonly DependencyProperty IsCommandSuccessfulProperty = DependencyProperty.Register(
			"IsCommandSuccessful",
			typeof (bool),
			typeof (ConfirmationButtonControl),
			new FrameworkPropertyMetadata(false, OnIsCommandSuccessfulChanged));

		/// <summary>
		/// Registered with a default of true and no change callback; nothing in this code-behind
		/// reads it.
		/// </summary>
		public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
			"IsEnabled",
			typeof (bool),
			typeof (ConfirmationButtonControl),
			new FrameworkPropertyMetadata(true));

		public ConfirmationButtonControl()
		{
			InitializeComponent();
		}

		public string Text
		{
			get { return (string) GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		public ICommand Command
		{
			get { return (ICommand) GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public bool IsCommandSuccessful
		{
			get { return (bool) GetValue(IsCommandSuccessfulProperty); }
			set { SetValue(IsCommandSuccessfulProperty, value); }
		}

		private static void OnIsCommandSuccessfulChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var c = o as ConfirmationButtonControl;
			if (c != null)
				c.indicateSuccessfulUpdate((bool) e.NewValue);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		[Bindable(true)]
		public bool IsEnabled
		{
			get { return (bool) GetValue(IsEnabledProperty); }
			set { SetValue(IsEnabledProperty, value); }
		}

		/// <summary>
		/// Does nothing on false. On true it first goes to DEFAULT and then to UPDATE_SUCCESS.
		/// Going to a state the control is already in does nothing, so the hop through DEFAULT lets
		/// the success transition play again on each success.
		/// </summary>
		private void indicateSuccessfulUpdate(bool updateSuccess)
		{
			if (!updateSuccess)
				return;

			VisualStateManager.GoToState(this, "DEFAULT", true);
			VisualStateManager.GoToState(this, "UPDATE_SUCCESS", true);
		}
	}
}
