/*
 * Adds to ObservableObject a Name that raises a change only when its text really differs, plus a
 * NameIsValid check whose length limits and character pattern subclasses can override.
 */
using System;
using System.Text.RegularExpressions;
using Elsalix.VelveTia.Interfaces;

namespace Elsalix.VelveTia.MVVM
{
    /// <summary>
    /// Observable object with a name that can be changed and checked
    /// </summary>
    public abstract class ObservableRenamable : ObservableObject, IRenamable
    {
        #region Private Members

        /* A pattern that matches any character a name may not hold. */
        private const string DEFAULT_VALID_NAME_CHARS = @"[^\w\d\s@#$%^*()\-_+={}[\]:;!?,./|&']";

        private string _name;

        #endregion

        #region Constructor

        protected ObservableRenamable(bool throwOnInvalidPropertyName)
            : base(throwOnInvalidPropertyName)
        {
        }

        #endregion

        #region Public Properties

        public virtual string Name
        {
            get { return _name; }
            set
            {
                // Ordinal comparison: a change of case alone, "Room" to "room", still notifies;
                // setting the same text, or null over null, does nothing.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public virtual int MaxNameLength
        {
            get { return 32; }
        }

        public virtual int MinNameLength
        {
            get { return 1; }
        }

        public virtual string ValidNameChars
        {
            get { return DEFAULT_VALID_NAME_CHARS; }
        }

        #endregion

        #region Public Methods

        public virtual NameValidation NameIsValid(string name)
        {
            // Checks run short, long, then characters; the minimum uses the trimmed text and the
            // maximum the raw text, so "   " is TooShort and any 33 characters are TooLong.
            if (name == null || name.Trim().Length < MinNameLength)
                return NameValidation.TooShort;
            if (name.Length > MaxNameLength)
                return NameValidation.TooLong;
            // An override must keep ValidNameChars a pattern of forbidden characters: "Room<1>"
            // matches on '<' and is rejected.
            if (Regex.IsMatch(name, ValidNameChars))
                return NameValidation.InvalidCharacters;
            return NameValidation.OK;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Name's setter uses the one-argument overload, so a rename alone never calls OnDirty.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName, bool setDirty)
        {
            RaisePropertyChanged(propertyName);
            if (setDirty)
                OnDirty();
        }

        protected virtual void OnDirty()
        {
        }

        #endregion
    }
}
