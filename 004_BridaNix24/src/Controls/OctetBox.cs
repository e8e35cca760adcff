/*
 * Defines a TextBox that edits one octet: it accepts up to three digits, clamps the value to its
 * range and moves focus between neighbouring boxes. The owner calls SetFirstOctet and SetSiblings
 * to narrow the range and link the boxes. Those neighbour links drive the arrow, Tab, Space,
 * period and Backspace navigation. Local_TextChanged clamps typed values, and Text_NoEvent
 * bypasses it. Mouse and keyboard focus flags decide when the whole text gets selected.
 */
#region Imported namespaces

using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

#endregion

namespace Elsalix.BridaNix.Controls
{
	public class OctetBox : TextBox
	{
		#region Constants

		/// <summary>
		/// The first octet is limited to 1..223 and the others to 0..255.
		/// </summary>
		private const int lowerBoundFirst = 1;
		private const int upperBoundFirst = 223;
		private const int lowerBoundOther = 0;
		private const int upperBoundOther = 255;

		#endregion

		/// <summary>
		/// The defaults match the non-first range until SetFirstOctet narrows them.
		/// </summary>
		private int _lowerBound;
		private int _upperBound = 255;

		private OctetBox _obPrevious;
		private OctetBox _obNext;

		/// <summary>
		/// The owner clears this flag on the box being pasted into, so Local_TextChanged does not
		/// clamp or advance during a multi-octet paste.
		/// </summary>
		public bool _processTextChange = true;

		private bool _mouseDown;
		private bool _focusing;

		public OctetBox()
		{
			this.MaxLength = 3;

			// Pasting
			System.Windows.DataObject.AddPastingHandler(this,
				new DataObjectPastingEventHandler(dataObjectPastingEventHandler));

			//OnTextChange handling
			this.TextChanged += new TextChangedEventHandler(Local_TextChanged);
		}

		public void SetFirstOctet()
		{
			_lowerBound = lowerBoundFirst;
			_upperBound = upperBoundFirst;
		}

		public void SetSiblings(OctetBox obPrevious, OctetBox obNext)
		{
			_obPrevious = obPrevious;
			_obNext = obNext;
		}

		/// <summary>
		/// Only Local_TextChanged is detached around the write; any other TextChanged handlers
		/// still fire.
		/// </summary>
		public string Text_NoEvent
		{
			get { return this.Text; }
			set
			{
				this.TextChanged -= new TextChangedEventHandler(Local_TextChanged);
				Text = value;
				this.TextChanged += new TextChangedEventHandler(Local_TextChanged);
			}
		}

		public bool IsValidOctet()
		{
			return IsValidOctet(this.Text, _lowerBound, _upperBound);
		}

		#region Static methods
		
		#region IsValidOctet (overloads)
		
		public static bool IsValidOctet(string input, bool isFirstOctet)
		{
			int lowerBound = (isFirstOctet ? lowerBoundFirst : lowerBoundOther);
			int upperBound = (isFirstOctet ? upperBoundFirst : upperBoundOther);

			return IsValidOctet(input, lowerBound, upperBound);
		}

		/// <summary>
		/// "007" passes as 7 for a non-first box, while "256", "" and "1a" fail; a digit character
		/// that int.Parse rejects lands in the catch and also fails.
		/// </summary>
		public static bool IsValidOctet(string input, int lowerBound, int upperBound)
		{
			bool result = false;

			if (!String.IsNullOrEmpty(input) && (input.Length <= 3) && IsValidCharInput(input))
			{
				try
				{
					int inputValue = int.Parse(input);
					if ((inputValue >= lowerBound) && (inputValue <= upperBound))
					{
						result = true;
					}
				}
				catch {}
			}

			return result;
		}
		#endregion

		public static bool IsValidCharInput(string input)
		{
			foreach (char c in input.ToCharArray())
			{
				if (!Char.IsDigit(c))
				{
					return false;
				}
			}

			return true;
		}
		#endregion

		#region Overrides

		protected override void OnLostFocus(RoutedEventArgs e)
		{
			// Only the box with no previous neighbour selects its text when focus leaves it.
			if (_obPrevious == null) // Only select them when moving as a unit
			{
				try
				{
					this.SelectAll();
				}
				catch { }
			}

			base.OnLostFocus(e);
		}

		/// <summary>
		/// OnPreviewTextInput is used to detect what characters we receive from the
		/// keyboard. Any input that is not made of digits is rejected.
		/// </summary>
		/// <param name="args">The arguments from the TextInput event</param>
		protected override void OnPreviewTextInput(TextCompositionEventArgs args)
		{
			// Any composition that contains a non-digit is swallowed, so a typed '.' never reaches
			// the text.
			args.Handled = !IsValidCharInput(args.Text);

			base.OnPreviewTextInput(args);
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			if (e.Key == Key.Right)
			{
				if (_obNext != null)
				{
					// Focus moves on when the caret is at the end or the whole text is selected;
					// otherwise Right moves the caret as usual.
					if ((CaretIndex >= Text.Length) || (SelectedText == Text))
					{
						_obNext.Focus();
						_obNext.CaretIndex = 0;

						e.Handled = true;
					}
					else
					{
						e.Handled = false;
					}
				}
				else
				{
					e.Handled = false;
				}
			}

			else if (e.Key == Key.Left)
			{
				if (_obPrevious != null)
				{
					if ((CaretIndex == 0) || (SelectedText == Text))
					{
						_obPrevious.Focus();
						_obPrevious.CaretIndex = _obPrevious.Text.Length;

						e.Handled = true;
					}
					else
					{
						e.Handled = false;
					}
				}
				else
				{
					e.Handled = false;
				}
			}

			else if (e.Key == Key.Back)
			{
				// A selection is deleted first; at caret 0 Backspace only moves to the end of the
				// previous box and deletes nothing there.
				if (SelectionLength > 0)
				{
					SelectedText = string.Empty;
					e.Handled = true;
				}
				else if ((_obPrevious != null) && (CaretIndex == 0))
				{
					_obPrevious.Focus();
					_obPrevious.CaretIndex = _obPrevious.Text.Length;
					e.Handled = true;
				}
				else
				{
					e.Handled = false;
				}
			}

			else if ((e.Key == Key.Tab) &&
				((e.KeyboardDevice.GetKeyStates(Key.LeftShift)
							& KeyStates.Down) > 0
						||
						(e.KeyboardDevice.GetKeyStates(Key.RightShift)
							& KeyStates.Down) > 0))
			{
				// This branch tests Shift+Tab before the plain Tab branch below, which would
				// otherwise catch both.
				if (_obPrevious != null)
				{
					_obPrevious.Focus();
					_obPrevious.SelectAll();
					e.Handled = true;
				}
				else
				{
					e.Handled = false;
				}
			}

			else if (e.Key == Key.Tab)
			{
				if (_obNext != null)
				{
					_obNext.Focus();
					_obNext.SelectAll();
					e.Handled = true;
				}
				else
				{
					e.Handled = false;
				}
			}
			else if (e.Key == Key.Space)
			{
				if (_obNext != null)
				{
					_obNext.Focus();
					_obNext.SelectAll();
				}
				// Space is always swallowed, even in the last box.
				e.Handled = true;
			}
			else if ((e.Key == Key.OemPeriod) || (e.Key == Key.Decimal))
			{
				// An empty box keeps focus on '.', so the period can't skip an octet.
				if (!String.IsNullOrEmpty(Text) && (_obNext != null))
				{
					_obNext.Focus();
					_obNext.SelectAll();
				}
				e.Handled = true;
			}

			else
			{
				e.Handled = false;
			}

			base.OnPreviewKeyDown(e);
		}
		#endregion

		#region Validation

		private void Local_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (!_processTextChange)
			{
				return;
			}
			
			bool maxHit = false;
			// In a non-first box, typing "300" becomes "255", selected and kept in place; in the
			// first box, "0" becomes "1".
			if (!Text.Equals(string.Empty))
			{
				try
				{
					int inputValue = int.Parse(Text);
					if (inputValue < _lowerBound)
					{
						Text_NoEvent = _lowerBound.ToString();
						SelectAll();
						maxHit = true;
					}
					else if (inputValue > _upperBound)
					{
						Text_NoEvent = _upperBound.ToString();
						SelectAll();
						maxHit = true;
					}
				}
				catch { }

				// A complete, unclamped three-digit value such as "192" advances focus to the next
				// box.
				if (!maxHit && (Text.Length == 3) && (_obNext != null))
				{
					_obNext.Focus();
					_obNext.SelectAll();
				}
			}
		}
		#endregion

		#region TextBox events

		private void dataObjectPastingEventHandler(object sender, DataObjectPastingEventArgs e)
		{
			IDataObject dataObject = e.DataObject;
			if (dataObject != null)
			{
				if (dataObject.GetDataPresent(typeof(string)))
				{
					string testString = (string)dataObject.GetData(typeof(string));

					// An empty paste clears the box through Text, so Local_TextChanged runs.
					if (string.Empty.Equals(testString))
					{
						Text = string.Empty;
						e.CancelCommand();
						return;
					}

					// A paste that is not a valid octet is dropped, and the paste itself is always
					// cancelled.
					if (IsValidOctet(testString, _lowerBound, _upperBound))
					{
						Text_NoEvent = testString;
					}
					e.CancelCommand();
				}
			}
		}
		#endregion

		#region focus handling

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);

			// When focus comes from a mouse press, SelectAll waits until the button is released;
			// focus from the keyboard selects the text at once.
			if (_mouseDown)
			{
				_focusing = true;
			}
			else
			{
				SelectAll();
			}
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			_mouseDown = true;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);

			// This completes the selection deferred in OnGotKeyboardFocus and resets the flag.
			if (_focusing)
			{
				SelectAll();
				_focusing = false;
			}

			_mouseDown = false;
		}
		#endregion
	}
}
