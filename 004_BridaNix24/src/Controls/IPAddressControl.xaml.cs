/*
 * Splits a dotted IPv4 address across four OctetBox fields and keeps them in sync with the string
 * property Address and the flag IsValid. OnApplyTemplate finds the four boxes in the template and
 * chains them as neighbours. It attaches text and paste handlers and a focus binding, then pushes
 * the current Address into the boxes. Typing goes octet_TextChanged → IsValid and Address. An
 * outside Address write goes OnAddressChanged → setFullIP → boxes. A paste that setFullIP accepts
 * fills all four boxes at once.
 */
#region Imported namespaces

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Elsalix.VelveTia.Utilities;

#endregion

namespace Elsalix.BridaNix.Controls
{
	public partial class IPAddressControl : UserControl
	{
		#region Constants
		private const char octetSep = '.';
		private const string ipFormat = "{0}.{1}.{2}.{3}";
		#endregion

		#region Bindable Properties

		/// <summary>
		/// Address holds the dotted string; writes from outside reach the boxes through
		/// OnAddressChanged.
		/// </summary>
		public static readonly DependencyProperty AddressProperty =
			DependencyProperty.Register("Address", typeof(string), typeof(IPAddressControl),
				new FrameworkPropertyMetadata(string.Empty,
				new PropertyChangedCallback(OnAddressChanged)));

		public string Address
		{
			get { return (string)GetValue(AddressProperty); }
			set { SetValue(AddressProperty, value); }
		}

		private static void OnAddressChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			IPAddressControl control = source as IPAddressControl;
			// Before the template is applied the boxes don't exist, so the value is only stored
			// here; the final setFullIP(Address) in OnApplyTemplate pushes it in later.
			if (control._octet1 == null)
			{
				return;
			}
			// The result of setFullIP is not checked: a string that isn't four in-range octets
			// leaves the boxes as they were, while Address keeps the new value.
			control.setFullIP(e.NewValue.ToString());
		}

		/// <summary>
		/// setFullIP and octet_TextChanged set IsValid; it is true only when all four boxes hold
		/// octets inside their ranges.
		/// </summary>
		public static readonly DependencyProperty IsValidProperty =
			DependencyProperty.Register("IsValid", typeof(bool), typeof(IPAddressControl),
				new FrameworkPropertyMetadata(false,
				new PropertyChangedCallback(OnIsValidChanged)));

		public bool IsValid
		{
			get { return (bool)GetValue(IsValidProperty); }
			set { SetValue(IsValidProperty, value); }
		}

		private static void OnIsValidChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
		}

		public IPAddressControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Template Overrides

		/// <summary>
		/// These stay null until OnApplyTemplate runs; most methods below assume it already has.
		/// </summary>
		private OctetBox _octet1;
		private OctetBox _octet2;
		private OctetBox _octet3;
		private OctetBox _octet4;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Pull out the control references
			_octet1 = Template.FindName("_octet1", this) as OctetBox;
			_octet2 = Template.FindName("_octet2", this) as OctetBox;
			_octet3 = Template.FindName("_octet3", this) as OctetBox;
			_octet4 = Template.FindName("_octet4", this) as OctetBox;

			// Only the first box gets the 1..223 range; the other three keep OctetBox's default
			// range of 0..255.
			_octet1.SetFirstOctet();

			// A null neighbour marks an end of the chain, where the arrow, Tab and Space keys stop
			// moving focus inside the control.
			_octet1.SetSiblings(null, _octet2);
			_octet2.SetSiblings(_octet1, _octet3);
			_octet3.SetSiblings(_octet2, _octet4);
			_octet4.SetSiblings(_octet3, null);

			// The octets' own text and paste events (the build connects no event set on an OctetBox in this template)
			foreach (OctetBox octet in new OctetBox[] { _octet1, _octet2, _octet3, _octet4 })
			{
				octet.TextChanged += new TextChangedEventHandler(octet_TextChanged);
				DataObject.AddPastingHandler(octet, new DataObjectPastingEventHandler(octet_Pasting));
			}

			setupOctetFocusBindings();

			// This runs last so that the boxes, their neighbours and their handlers all exist
			// before the text is written.
			setFullIP(Address);
		}

		protected override void OnContentChanged(object oldContent, object newContent)
		{
			// The first assignment of content (old content null) is allowed; any later replacement
			// throws.
			if (oldContent != null)
			{
				throw new InvalidOperationException("IPAddressControl: You can't change the control content!");
			}
		}
		#endregion

		#region Dependency Property: IsOctetFocused

		public static readonly DependencyProperty IsOctetFocusedProperty =
			DependencyProperty.Register("IsOctetFocused", typeof(bool), typeof(IPAddressControl),
				new FrameworkPropertyMetadata(false));

		public bool IsOctetFocused
		{
			get { return (bool)GetValue(IsOctetFocusedProperty); }
			set { SetValue(IsOctetFocusedProperty, value); }
		}

		/// <summary>
		/// Each box's IsFocused feeds one MultiBinding, and its converter combines the four values
		/// into IsOctetFocused.
		/// </summary>
		private void setupOctetFocusBindings()
		{
			MultiBinding multibind = new MultiBinding();

			Binding bind1 = new Binding();
			bind1.Source = _octet1;
			bind1.Path = new PropertyPath("IsFocused", null);
			bind1.Mode = BindingMode.OneWay;
			multibind.Bindings.Add(bind1);

			Binding bind2 = new Binding();
			bind2.Source = _octet2;
			bind2.Path = new PropertyPath("IsFocused", null);
			bind2.Mode = BindingMode.OneWay;
			multibind.Bindings.Add(bind2);

			Binding bind3 = new Binding();
			bind3.Source = _octet3;
			bind3.Path = new PropertyPath("IsFocused", null);
			bind3.Mode = BindingMode.OneWay;
			multibind.Bindings.Add(bind3);

			Binding bind4 = new Binding();
			bind4.Source = _octet4;
			bind4.Path = new PropertyPath("IsFocused", null);
			bind4.Mode = BindingMode.OneWay;
			multibind.Bindings.Add(bind4);

			multibind.Converter = new OctetToAddressControlFocusConverter();
			SetBinding(IsOctetFocusedProperty, multibind);
		}
		#endregion

		public void SetInitialFocus()
		{
			if (_octet1 != null)
			{
				_octet1.Focus();
			}
		}

		#region Event Handlers

		/// <summary>
		/// Occurs when the User presses the Home or End key.
		/// Home - Focus on the first OctetBox, with the caret at the first char.
		/// End - Focus of the last OctetBox, with the caret at the last char.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void border_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Both keys are marked handled so that the focused OctetBox does not also move its own
			// caret.
			if (e.Key == Key.Home)
			{
				_octet1.Focus();
				_octet1.CaretIndex = 0;
				e.Handled = true;
				return;
			}

			else if (e.Key == Key.End)
			{
				_octet4.Focus();
				_octet4.CaretIndex = _octet4.Text.Length;
				e.Handled = true;
				return;
			}
		}
		#endregion

		#region OctetBox events

		private void octet_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			IDataObject dataObject = e.DataObject;
			if (dataObject != null)
			{
				if (dataObject.GetDataPresent(typeof(string)))
				{
					// Ignore the required thing where the octets have to be within
					// the valid range for an octet.  Here we want to be able to fill
					// 4 octets in one go, so we bypass that requirement
					((OctetBox)sender)._processTextChange = false;

					string testString = (string)dataObject.GetData(typeof(string));
					if (setFullIP(testString))
					{
						// Fix up any focus issues
						_octet1.Focus();
						_octet1.SelectAll();

						Address = SH.Format(ipFormat, _octet1.Text, _octet2.Text, _octet3.Text, _octet4.Text);
					}

					// The paste is cancelled whether or not it was accepted, so nothing is
					// inserted and a rejected string such as "1.2.3" leaves every box unchanged.
					e.CancelCommand();

					((OctetBox)sender)._processTextChange = true;
				}
			}
		}

		private void octet_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The old value is kept so that IsValid is written only when it actually changes.
			bool isValid = IsValid;
			bool finalIsValid = isValid;

			try
			{
				if ((_octet1.IsValidOctet()) && (_octet2.IsValidOctet()) &&
					(_octet3.IsValidOctet()) && (_octet4.IsValidOctet()))
				{
					finalIsValid = true;
				}
				else
				{
					finalIsValid = false;
				}
			}
			catch
			{
				// Any exception during the checks counts as an invalid address.
				finalIsValid = false;
			}

			if (finalIsValid != isValid)
			{
				IsValid = finalIsValid;
			}

			// Address is rebuilt on every change even while the address is incomplete; boxes "10",
			// "", "", "" give "10...".
			Address = SH.Format(ipFormat, _octet1.Text, _octet2.Text, _octet3.Text, _octet4.Text);
		}
		#endregion

		#region Utils

		private bool setFullIP(string ipAddress)
		{
			bool retVal = false;

			// An empty string clears all four boxes and counts as accepted input.
			if (ipAddress.Equals(string.Empty))
			{
				_octet1.Text_NoEvent = string.Empty;
				_octet2.Text_NoEvent = string.Empty;
				_octet3.Text_NoEvent = string.Empty;
				_octet4.Text_NoEvent = string.Empty;
				IsValid = false;
				retVal = true;
			}
			else
			{
				string[] octets = ipAddress.Split(octetSep);
				if (octets.Length == 4)
				{
					bool validOctets = true;
					for (int i = 0; i < 4; i++)
					{
						// Index 0 is checked against the first-octet range and the others against
						// 0..255.
						if (!OctetBox.IsValidOctet(octets[i], (i == 0)))
						{
							validOctets = false;
							break;
						}
					}

					if (validOctets)
					{
						// Text_NoEvent skips OctetBox's clamping and auto-advance, but this
						// control's octet_TextChanged still runs for each write.
						_octet1.Text_NoEvent = octets[0];
						_octet2.Text_NoEvent = octets[1];
						_octet3.Text_NoEvent = octets[2];
						_octet4.Text_NoEvent = octets[3];
						IsValid = true;

						retVal = true;
					}
				}
			}

			return retVal;
		}
		#endregion
	}
}
