using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// One shelf filter (low or high) inside a ShelfProperty_VM: frequency, gain and bypass, plus
    /// the flags that decide which curves and handle the graph shows.
    /// </summary>
    public class ShelfFilterProperty_VM : ViewModelBase
    {
        /// <summary>
        /// The parent DSP Shelf properties
        /// </summary>
        private BaseDSPBlockProperty_VM _baseDSPBlockPropertyVM;

        /// <summary>
        /// The Shelf filter type
        /// </summary>
        private SHELF_TYPE _shelfType;

        /// <summary>
        /// True if selected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// True if the magnitude response should be visible
        /// </summary>
        private bool _isMagnitudeVisible = true;

        /// <summary>
        /// True if the phase response should be visible
        /// </summary>
        private bool _isPhaseVisible = true;

        /// <summary>
        /// True if the handle should be visible
        /// </summary>
        private bool _isHandleVisible = true;

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public ShelfFilterProperty_VM(SHELF_TYPE shelfType, BaseDSPBlockProperty_VM baseDSPBlockPropertyVM,
            Parameter parameterFrequency, Parameter parameterBypass, Parameter parameterLevel)
        {
            // Stored first because UpdateGraphVisibility at the end of the constructor reads it.
            // It must be a ShelfProperty_VM, since the "as" casts below are dereferenced without a
            // check. The parameters arrive as frequency, bypass, level, not in the ECM index
            // order.
            _baseDSPBlockPropertyVM = baseDSPBlockPropertyVM;

            ShelfType = shelfType;
            Frequency = new SystemLevel_VM(parameterFrequency, SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT,
                SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

            Gain = new SystemLevel_VM(parameterLevel, SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT,
                SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

            Bypass = new Bool_VM(parameterBypass);
            // A bypass change must also reach the parent, which re-derives its bypass-all
            // checkbox.
            Bypass.OnValueChanged += Bypass_OnValueChanged;

            // IsSelected is still false here, so both curves start hidden. The handle shows only
            // when Composite is on and the filter is not bypassed.
            UpdateGraphVisibility();
        }

        #endregion

        #region Update Visibility

        /// <summary>
        /// Update the graph visibility
        /// </summary>
        public void UpdateGraphVisibility()
        {
            // Reads the parent's four global view toggles.
            var shelfProperty = _baseDSPBlockPropertyVM as ShelfProperty_VM;
            updateGraphVisibility(shelfProperty.Magnitude.Value, shelfProperty.Phase.Value, shelfProperty.Composite.Value,
                shelfProperty.Individual.Value);
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The Frequency
        /// </summary>
        public SystemLevel_VM Frequency { get; private set; }

        /// <summary>
        /// The Gain
        /// </summary>
        public SystemLevel_VM Gain { get; private set; }

        /// <summary>
        /// The Bypass
        /// </summary>
        public Bool_VM Bypass { get; private set; }

        /// <summary>
        /// The filter type order options
        /// </summary>
        public ObservableCollection<FILTER_TYPE_ORDER> FilterTypes { get; private set; }

        /// <summary>
        /// The Shelf type
        /// </summary>
        public SHELF_TYPE ShelfType
        {
            get { return _shelfType; }
            set
            {
                if (value != _shelfType)
                {
                    _shelfType = value;
                    RaisePropertyChanged("ShelfType");
                }
            }
        }

        /// <summary>
        /// True if the magnitude response should be visible
        /// </summary>
        public bool IsMagnitudeVisible
        {
            get { return _isMagnitudeVisible; }
            set
            {
                if (value != _isMagnitudeVisible)
                {
                    _isMagnitudeVisible = value;
                    RaisePropertyChanged("IsMagnitudeVisible");
                }
            }
        }

        /// <summary>
        /// True if the phase response should be visible
        /// </summary>
        public bool IsPhaseVisible
        {
            get { return _isPhaseVisible; }
            set
            {
                if (value != _isPhaseVisible)
                {
                    _isPhaseVisible = value;
                    RaisePropertyChanged("IsPhaseVisible");
                }
            }
        }

        /// <summary>
        /// True if the handle should be visible
        /// </summary>
        public bool IsHandleVisible
        {
            get { return _isHandleVisible; }
            set
            {
                if (value != _isHandleVisible)
                {
                    _isHandleVisible = value;
                    RaisePropertyChanged("IsHandleVisible");
                }
            }
        }

        /// <summary>
        /// True if selected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                    // Curves and handle depend on selection, so they are recomputed.
                    UpdateGraphVisibility();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Bypass on value changed
        /// </summary>
        private void Bypass_OnValueChanged(bool newValue)
        {
            // The parent checkbox is updated before this filter's own visibility.
            var shelf = _baseDSPBlockPropertyVM as ShelfProperty_VM;
            shelf.ReevaluateBypassAll();
            UpdateGraphVisibility();  
        }

        /// <summary>
        /// A curve shows only when its global toggle is on, Individual is on and this filter is
        /// selected. The handle shows when the filter is not bypassed and either Composite is on or
        /// Individual is on with the filter selected. Example: Composite on, Individual off, not
        /// selected, not bypassed gives a visible handle and hidden curves.
        /// </summary>
        private void updateGraphVisibility(bool magnitude, bool phase, bool composite, bool individual)
        {
            if (magnitude)
            {
                IsMagnitudeVisible = IsSelected && individual;
            }
            else
            {
                IsMagnitudeVisible = false;
            }
            if (phase)
            {
                IsPhaseVisible = IsSelected && individual;
            }
            else
            {
                IsPhaseVisible = false;
            }
            if (composite || (individual && IsSelected))
            {
                IsHandleVisible = (!Bypass.Value ? true : false);
            }
            else
            {
                IsHandleVisible = false;
            }        
        }

        #endregion       
    }
}
