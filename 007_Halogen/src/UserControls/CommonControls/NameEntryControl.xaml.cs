/*
 * A text-entry control that edits a Name_VM bound to its text box, treating ProposedName as the
 * draft and Name as the committed value. finalizeName commits the draft when validation reports
 * NAME_OK and otherwise reverts it. It runs on Enter, on Tab when IsValidatedOnTab is set, on loss
 * of keyboard focus and when the parent window starts closing, while Escape reverts without
 * committing. Loading can focus and select the text, and DisplayMode can switch the text box to an
 * LCD style.
 */
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.DnD;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
	/// <summary>
	/// Interaction logic for NameEntryControl.xaml
	/// </summary>
	public partial class NameEntryControl : UserControl
	{
		public static readonly DependencyProperty IsFocusedOnStartProperty = DependencyProperty.Register(
			"IsFocusedOnStart",
			typeof (bool),
			typeof (NameEntryControl),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsValidatedOnTabProperty = DependencyProperty.Register(
			"IsValidatedOnTab",
			typeof (bool),
			typeof (NameEntryControl),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty IsTabbedOnEnterProperty = DependencyProperty.Register(
			"IsTabbedOnEnter",
			typeof (bool),
			typeof (NameEntryControl),
			new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register(
			"DisplayMode",
			typeof (DISPLAY_MODE),
			typeof (NameEntryControl),
			new FrameworkPropertyMetadata(DISPLAY_MODE.DEFAULT, OnDisplayModeChanged));

		private PropertyObserver<Name_VM> _observer;

		private bool _loadedEventCalled;

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public bool IsFocusedOnStart
		{
			get { return (bool) GetValue(IsFocusedOnStartProperty); }
			set { SetValue(IsFocusedOnStartProperty, value); }
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public bool IsValidatedOnTab
		{
			get { return (bool) GetValue(IsValidatedOnTabProperty); }
			set { SetValue(IsValidatedOnTabProperty, value); }
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public bool IsTabbedOnEnter
		{
			get { return (bool) GetValue(IsTabbedOnEnterProperty); }
			set { SetValue(IsTabbedOnEnterProperty, value); }
		}

		public DISPLAY_MODE DisplayMode
		{
			get { return (DISPLAY_MODE) GetValue(DisplayModeProperty); }
			set { SetValue(DisplayModeProperty, value); }
		}

		public NameEntryControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Loaded can be raised again when the control is re-added to the visual tree. The flag
		/// stops focus from being taken again and stops the window's Closing handler from being
		/// attached twice.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (_loadedEventCalled)
				return;

			_loadedEventCalled = true;

			if (IsFocusedOnStart)
				InitFocus(NameEntryTextBox);

			var parentWindow = this.GetVisualAncestor<Window>();

			if (parentWindow != null)
				parentWindow.Closing += parentWindow_Closing;
		}

		/// <summary>
		/// Settles the draft when the window starts closing, covering edits that no key press or
		/// focus change has finalized.
		/// </summary>
		private void parentWindow_Closing(object sender, CancelEventArgs e)
		{
			finalizeName();
		}

		private void NameEntryTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			var vm = NameEntryTextBox.DataContext as Name_VM;
			if (vm == null)
				return;

			switch (e.Key)
			{
				case Key.Return:
					finalizeName();

					// When focus does move, LostKeyboardFocus runs finalizeName a second time. The
					// key is marked handled only in that case, so otherwise Enter keeps its normal
					// routing.
					if (!IsTabbedOnEnter || !NameEntryTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
						return;

					e.Handled = true;
					break;

				// Tab is never marked handled here, so the usual focus navigation still follows
				// the commit.
				case Key.Tab:
					if (!IsValidatedOnTab)
						return;

					finalizeName();
					break;

				case Key.Escape:
					vm.ProposedName = vm.Name;
					break;
			}
		}

		private void NameEntryTextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
		{
			finalizeName();
		}

		private void NameEntryTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			NameEntryTextBox.SelectAll();
		}

		private static void OnDisplayModeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var control = o as NameEntryControl;
			if (control == null)
				return;

			// Only LCD changes the style; switching to any other mode leaves the text box's
			// current style in place.
			if (control.DisplayMode == DISPLAY_MODE.LCD)
				control.NameEntryTextBox.Style = (Style) control.TryFindResource("Style.TextBox.LCD");
		}

		/// <summary>
		/// Calling both Focus and Keyboard.Focus gives the box logical and keyboard focus.
		/// SelectAll then makes the first keystroke replace the whole name.
		/// </summary>
		public void InitFocus(TextBox tb)
		{
			if (tb == null)
				return;

			tb.Focus();
			Keyboard.Focus(tb);
			tb.SelectAll();
		}

		private void finalizeName()
		{
			var vm = NameEntryTextBox.DataContext as Name_VM;

			if (vm == null)
				return;

			if (vm.NameValidationStatus != NAME_VALIDATION_STATUS.NAME_OK)
			{
				vm.ProposedName = vm.Name;
				return;
			}

			vm.Name = vm.ProposedName;
		}
	}
}
