/*
 * Presents one link of a preset as a bindable row whose IsActive state is kept in step with the
 * preset. The constructor reads the current state from the preset, the IsActive setter writes user
 * changes back through Preset.UpdateLink, and UpdateIsActive re-reads the preset after outside
 * changes. Because the setter compares against the preset before writing, re-reading never causes
 * a write.
 */
using System;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Utility;

using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    /// <summary>
    /// Base View Model for Listing preset Link information
    /// </summary>
    public class PresetLink_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Attributes

        private Preset _preset;
        private bool _isActive;
        private CONTROL_TYPE _type;

        private Link _link;

        #endregion Attributes

        #region Ctor
        public PresetLink_VM(Link link, Preset preset)
        {
            this._link = link;
            this._preset = preset;

            this.NameVM = new Name_VM(link);
            // The control type is derived from the link's own type rather than passed in.
            this._type = Model_IDConverters.GetControlTypeFromLinkType(_link.LinkType);
            // The preset must already be assigned because the IsActive setter queries it. The
            // value equals the preset's own state, so no UpdateLink call results.
            this.IsActive = this._preset.IsLinkActive(link);
        }
        #endregion Ctor

        #region Public Properties
        public bool IsActive
        {
            get { return this._isActive; }
            // Raises the change every time, even when the value is unchanged. It calls UpdateLink
            // only when the new value differs from what the preset reports.
            set
            {
                this._isActive = value;
                this.RaisePropertyChanged("IsActive");
                if (value != this._preset.IsLinkActive(this._link))
                {
                    this._preset.UpdateLink(this._link, value);
                }
            }
        }

        public Name_VM NameVM { get; set; }

        public CONTROL_TYPE Type
        {
            get { return this._type; }
        }
        #endregion Public Properties

        #region Binding Properties

        public Link Link
        {
            get { return this._link; }
        }
        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

        #endregion Binding Properties

        #region Public Methods
        /// <summary>
        /// Matches by the == operator on Link, not by name or id.
        /// </summary>
        public bool IsMatch(Link link)
        {
            if (this._link != link)
            {
                return false;
            }
            return true;
        }

        public void UpdateIsActive()
        {
            if (this._preset != null)
            {
                this.IsActive = this._preset.IsLinkActive(this._link);
            }
        }
        #endregion Public Methods
    }
}
