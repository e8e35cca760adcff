/*
 * Models a paging zone that belongs to a zone block. It reads its state from two of that block's
 * parameters handed in at construction: one whose nonzero value makes the zone active, and one
 * whose value names the paging bus of the station paging it. A RealValue change on either
 * refreshes IsActive and asks the paging manager to update status. Renaming writes the stored
 * zone, and a name in use by another zone is rejected. Delete unhooks both handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A paging zone of a zone block: active while its block's Page Active parameter is on, paged by the station whose
    /// paging bus its Page Source parameter names
    /// </summary>
    public class PagingZone : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "PagingZone";

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly Parameter _activeParameter;
        private readonly Parameter _pageSourceParameter;
        private bool _isActive;

        #endregion

        #region Constructor

        internal PagingZone(ConfigManager configManager, Block parentBlock, MSG.PagingZone message, Parameter activeParameter, Parameter pageSourceParameter)
            : base(false)
        {
            _configManager = configManager;
            ParentBlock = parentBlock;
            Message = message;
            base.Name = message.name;
            _activeParameter = activeParameter;
            _pageSourceParameter = pageSourceParameter;
            // IsActive is read once here, so it is right before any parameter change arrives.
            _isActive = isOn(_activeParameter);
            // Either parameter may be null; a missing active parameter leaves the zone inactive.
            if (_activeParameter != null)
                _activeParameter.PropertyChanged += parameter_PropertyChanged;
            if (_pageSourceParameter != null)
                _pageSourceParameter.PropertyChanged += parameter_PropertyChanged;
        }

        #endregion

        #region Public Properties

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Name", base.Name, value);
                    Message.name = value;
                    base.Name = value;
                    _configManager.Write(db => db.UpdateZone(Message));
                }
            }
        }

        /// <summary>
        /// The zone is being paged
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }

        public bool IsEmergency
        {
            // Emergency zones are told apart only by the type of their parent block.
            get { return ParentBlock.BlockTypeID == Block.PAGING_ZONE_EMERGENCY; }
        }

        #endregion

        #region Public Methods

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            // Uniqueness is checked across all zones the paging manager holds, skipping this one.
            if (validation == NameValidation.OK && _configManager.PagingManager.Zones.Any(z => z != this && z.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Internal Members

        internal MSG.PagingZone Message { get; private set; }

        internal Block ParentBlock { get; private set; }

        internal uint PagingZoneID
        {
            get { return Message.pagingZoneId; }
        }

        /// <summary>
        /// The paging bus index of the station paging the zone; 0 for none
        /// </summary>
        internal uint PageSourceIndex
        {
            // Negative values become 0 and fractions are truncated: 3.7 gives bus 3, and -1 gives
            // 0.
            get { return _pageSourceParameter == null ? 0 : (uint)Math.Max(0, _pageSourceParameter.FloatValue); }
        }

        /// <summary>
        /// The zone's block was deleted
        /// </summary>
        internal void Delete()
        {
            // Removes the handlers so a deleted zone stops reacting to its block's parameters.
            if (_activeParameter != null)
                _activeParameter.PropertyChanged -= parameter_PropertyChanged;
            if (_pageSourceParameter != null)
                _pageSourceParameter.PropertyChanged -= parameter_PropertyChanged;
            RaiseObjectDeleted();
        }

        #endregion

        #region Private Methods

        private void parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "RealValue")
                return;
            // IsActive is recomputed even when only the page source parameter changed; its private
            // setter raises a notice only when the value differs.
            IsActive = isOn(_activeParameter);
            // Status is updated on changes to either parameter, since a new page source can change
            // which station pages the zone.
            _configManager.PagingManager.UpdateStatus();
        }

        private static bool isOn(Parameter parameter)
        {
            // Any nonzero value counts as on.
            return parameter != null && parameter.FloatValue != 0;
        }

        #endregion
    }
}
