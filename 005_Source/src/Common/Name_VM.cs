/*
 * Presents an object's name for editing, keeping a committed `Name` separate from the
 * `ProposedName` being typed. When built from an `ObservableRenamable`, it copies the name and
 * maximum length and observes the object's `Name`, so outside renames reset both values here. Each
 * proposal is checked with the object's `NameIsValid`, and the result is mapped to
 * `NAME_VALIDATION_STATUS`, which the `IDataErrorInfo` indexer turns into tooltip text. Setting
 * `Name` writes the trimmed value back to the object. The string constructor gives a fixed name
 * with no backing object, so nothing is validated and `IsRenamable` is false.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Common
{
    public class Name_VM : ViewModelBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Holds the observer built in the constructor that routes the object's `Name` changes to
        /// `NameChanged`.
        /// </summary>
        private PropertyObserver<ObservableRenamable> _observer;
        private readonly ObservableRenamable _renamableObject = null;
        /// <summary>
        /// Stays 0 when there is no renamable backing object.
        /// </summary>
        private readonly int _maxLength;
        private string _name = string.Empty;
        private string _proposedName = string.Empty;
        /// <summary>
        /// Keeps its default enum value until a proposal is first validated.
        /// </summary>
        private NAME_VALIDATION_STATUS _nameValidationStatus;
        private bool _isRenamable = true;        

        #endregion

        #region Constructors

        public Name_VM(string staticName)
        {
            _name = staticName;
            _proposedName = _name;
            _isRenamable = false;
        }

        /// <summary>
        /// A null object, or one that is not an `ObservableRenamable`, leaves no backing object:
        /// `Name` stays empty and `IsRenamable` reports false even though `_isRenamable` is true.
        /// </summary>
        public Name_VM(object namedObject)
        {
            _name = string.Empty;
            _proposedName = string.Empty;
            _isRenamable = true;
            if (namedObject != null)
            {
                _renamableObject = (namedObject as ObservableRenamable);

                if (_renamableObject != null)
                {
                    _name = _renamableObject.Name;
                    _proposedName = _name;
                    _observer = new PropertyObserver<ObservableRenamable>(_renamableObject)
                        .RegisterHandler(n => n.Name, n => NameChanged(n.Name));
                    _maxLength = _renamableObject.MaxNameLength;
                }
            }
        }

        #endregion

        #region Public properties

        public string Name
        {
            get { return _name; }
            set
            {
                // Trimming happens before the comparison, so setting " Foo " when the name is
                // "Foo" changes nothing and raises nothing.
                string tmp = value.Trim();
                if (tmp != _name)
                {
                    _name = tmp;
                    RaisePropertyChanged("Name");

                    // Skips the write when the object already holds the name, as happens when this
                    // setter is reached from `NameChanged` after the object itself was renamed.
                    if (_renamableObject != null && _renamableObject.Name != tmp)
                    {
                        _renamableObject.Name = tmp;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike `Name`, the proposal is stored untrimmed, and it is validated only when a backing
        /// object exists.
        /// </summary>
        public string ProposedName 
        {
            get { return _proposedName; }
            set
            {
                if (value != _proposedName)
                {
                    _proposedName = value;
                    if (_renamableObject != null)
                    {
                        // A proposal equal to the committed name counts as OK without calling
                        // `NameIsValid`.
                        if (_proposedName != Name)
                        {
                            // A `NameValidation` value not listed below leaves the previous status
                            // in place.
                            switch (_renamableObject.NameIsValid(_proposedName))
                            {
                                case NameValidation.OK:
                                    NameValidationStatus = NAME_VALIDATION_STATUS.OK;
                                    break;
                                case NameValidation.BAD_CHARS:
                                    NameValidationStatus = NAME_VALIDATION_STATUS.NAME_CONTAINS_BAD_CHARACTERS;
                                    break;
                                case NameValidation.NOT_UNIQUE:
                                    NameValidationStatus = NAME_VALIDATION_STATUS.NAME_NOT_UNIQUE;
                                    break;
                                case NameValidation.TOO_LONG:
                                    NameValidationStatus = NAME_VALIDATION_STATUS.NAME_TOO_LONG;
                                    break;
                                case NameValidation.TOO_SHORT:
                                    NameValidationStatus = NAME_VALIDATION_STATUS.NAME_TOO_SHORT;
                                    break;
                            }
                        }
                        else
                        {
                            NameValidationStatus = NAME_VALIDATION_STATUS.OK;
                        }
                    }
	   
                    RaisePropertyChanged("ProposedName");
                }
            } 
        }
        public NAME_VALIDATION_STATUS NameValidationStatus
        {
            get { return _nameValidationStatus; }
            set
            {
                // Notification is raised on every set, even when the value is unchanged.
                _nameValidationStatus = value;
                RaisePropertyChanged("NameValidationStatus");
            }
        }

        public bool IsRenamable 
        {
            // True only when there is a backing object and the flag has not been cleared.
            get { return (_renamableObject != null && _isRenamable); }
            set
            {
                _isRenamable = value;
                RaisePropertyChanged("IsRenamable");
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
        }

        /// <summary>
        /// Compares by reference; a view model with no backing object matches only a null argument.
        /// </summary>
        public bool IsMatch(ObservableRenamable renamableObject)
        {
            if (_renamableObject != renamableObject)
                return false;

            return true;
        }

        #endregion

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string result = null;
                // Only `ProposedName` can carry an error, and only with a backing object; an OK
                // status returns null, meaning no error.
                if (columnName == "ProposedName" && _renamableObject != null)
                {
                    switch (NameValidationStatus)
                    {
                        case NAME_VALIDATION_STATUS.OK:
                            break;
                        case NAME_VALIDATION_STATUS.NAME_CONTAINS_BAD_CHARACTERS:
                            result = SH.Get("String.PromptWin.NameValidation_Invalid_Characters_tooltip");
                            break;
                        case NAME_VALIDATION_STATUS.NAME_NOT_UNIQUE:
                            result = SH.Get("String.PromptWin.NameValidation_Not_Unique_tooltip");
                            break;
                        case NAME_VALIDATION_STATUS.NAME_TOO_LONG:
                            result = SH.Get("String.PromptWin.NameValidation_Too_Long_tooltip");
                            break;
                        case NAME_VALIDATION_STATUS.NAME_TOO_SHORT:
                            result = SH.Get("String.PromptWin.NameValidation_Too_Short_tooltip");
                            break;
                    }
                }
                return result;
            }
        }

        #endregion

        #region Commands

        private RelayCommand revertNameCommand = null;
        public ICommand RevertNameCommand
        {
            get
            {
                // The command is created on first access and reused afterwards.
                if (revertNameCommand == null)
                    revertNameCommand = new RelayCommand(doRevertNameCommand);
                return revertNameCommand;
            }
        }
        private void doRevertNameCommand()
        {
            // Re-reads the object's current name, then copies it to the proposal; because the two
            // are now equal, the status becomes OK.
            Name = _renamableObject.Name;
            ProposedName = Name;
        }
        /// <summary>
        /// Runs when the observed object's `Name` changes, and resets the proposal so a pending
        /// edit is discarded.
        /// </summary>
        private void NameChanged(string name)
        {
            Name = name;
            ProposedName = name;
        }

        #endregion
    }
}
