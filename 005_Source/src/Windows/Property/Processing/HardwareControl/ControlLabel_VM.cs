/*
 * Presents a hardware control's label as a renamable name and keeps it in sync both ways with the
 * control's Label parameter. The constructor copies the current label, and an observer on the
 * parameter's Value pushes model changes into Name. Setting Name writes back to the parameter only
 * when the parameter's value differs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Enums;
using System.Text.RegularExpressions;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
	public class ControlLabel_VM : ObservableRenamable
	{
		private string _label = string.Empty;
		private Control _control;
		private readonly PropertyObserver<ControlParameter> _nameObserver;

		public ControlLabel_VM(Control control) : base(true)
		{
			_control = control;
			_label = (string) control.Label.Value;

			NameVM = new Name_VM(this);
			_nameObserver = new PropertyObserver<ControlParameter>(_control.Label).RegisterHandler(n => n.Value, n => Name = (string) n.Value);
		}

		public Name_VM NameVM { get; set; }

		public override NameValidation NameIsValid(string name)
		{
			if (name.Length > MaxNameLength)
				return NameValidation.TooLong;
			// The length limit counts the raw string, but the minimum counts the trimmed one, so
			// an all-whitespace name is TooShort.
			if (name.Trim().Length < MinNameLength)
				return NameValidation.TooShort;
			// ValidNameChars is a negated character class, so any match means the name contains a
			// character outside the allowed set.
			if (Regex.IsMatch(name, ValidNameChars))
				return NameValidation.InvalidCharacters;

			return NameValidation.OK;

		}

		public override int MaxNameLength
		{
			get { return 80; }
		}

		public override int MinNameLength
		{
			get { return 1; }
		}

		public override string ValidNameChars
		{
			get { return @"[^\w\d\s@#$%^*()\-_+={}[\]:;!?,./|]"; }
		}

		public override string Name
		{
			get { return _label; }
			set
			{
				if (_label != value)
				{
					_label = value;
					RaisePropertyChanged("Name", false);

					if ((string)_control.Label.Value != _label)
					{
						_control.Label.Value = _label;
					}
				}
			}
		}
	}
}
