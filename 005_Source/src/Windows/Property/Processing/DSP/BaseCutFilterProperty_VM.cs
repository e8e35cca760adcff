/*
 * Holds the settings and graph flags of one cut filter. These are the cut type, filter type, order
 * and alignment as independent enum properties, a frequency level bound to a model Parameter, and
 * visibility flags for magnitude, phase and handle. Each setter stores a value and raises a change
 * only when the value differs. Selecting or deselecting the filter calls the virtual
 * UpdateGraphVisibility, which does nothing here and is a hook for derived classes to override.
 */
using System;
using System.Linq.Expressions;
using Elsalix.Rooster.ViewModel.Enums;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class BaseCutFilterProperty_VM : ViewModelBase
    {
        #region private variables

        private CUT_TYPE _cutType;
        private FILTER_TYPE_ORDER _alignment;
        private FILTER_TYPE _type;

        private bool _isSelected;
        /// <summary>
        /// The constructor overwrites this initial value with SECOND_12.
        /// </summary>
        private FILTER_ORDER _order = FILTER_ORDER.FIRST_6;

        private bool _isMagnitudeVisible = true;
        private bool _isPhaseVisible = true;
        private bool _isHandleVisible = true;

        #endregion private variables

        #region public methods
        public BaseCutFilterProperty_VM(CUT_TYPE cutType, BaseDSPBlockProperty_VM baseDSPBlockPropertyVM, Parameter parameterFrequency)
        {
            this.BaseDSPBlockPropertyVM = baseDSPBlockPropertyVM;
            this.CutType = cutType;

            // Type and order are written straight to their fields without notification, while the
            // alignment goes through its setter. The defaults are BW, SECOND_12 and BW_12. Setting
            // any one of the three later does not change the other two.
            this._type = FILTER_TYPE.BW;
            this._order = FILTER_ORDER.SECOND_12;
            this.Alignment = FILTER_TYPE_ORDER.BW_12;

            // The frequency level is built once over the given parameter in Hz and cannot be
            // replaced afterwards, because its setter is private.
            this.Frequency = new SystemLevel_VM(
                parameterFrequency, 
                SYSTEMLEVEL_UNITS.HZ,
                0); 
         }
        #endregion public methods

        #region public properties

        public SystemLevel_VM Frequency { get; private set; }

        /// <summary>
        /// Kept for callers and derived classes; nothing in this class reads it.
        /// </summary>
        public BaseDSPBlockProperty_VM BaseDSPBlockPropertyVM { get; private set; }

        public CUT_TYPE CutType
        {
            get
            {
                return _cutType;
            }

            set
            {
                if (value != _cutType)
                {
                    _cutType = value;
                    base.RaisePropertyChanged("CutType");
                }
            }
        }

        public FILTER_TYPE_ORDER Alignment
        {
            get
            {
                return _alignment;
            }

            set
            {
                if (value != _alignment)
                {
                    _alignment = value;
                    base.RaisePropertyChanged("Alignment");
                }
            }
        }

        public FILTER_TYPE Type
        {
            get
            {
                return _type;
            }

            set
            {
                if (value != _type)
                {
                    _type = value;
                    base.RaisePropertyChanged("Type");
                }
            }
        }

        public FILTER_ORDER Order
        {
            get
            {
                return _order;
            }

            set
            {
                if (value != _order)
                {
                    _order = value;
                    base.RaisePropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// The three graph flags start true, and this class never changes them itself.
        /// </summary>
        public bool IsMagnitudeVisible
        {
            get
            {
                return _isMagnitudeVisible;
            }
            set
            {
                if (value != _isMagnitudeVisible)
                {
                    _isMagnitudeVisible = value;
                    base.RaisePropertyChanged("IsMagnitudeVisible");
                }
            }
        }

        public bool IsPhaseVisible
        {
            get
            {
                return _isPhaseVisible;
            }
            set
            {
                if (value != _isPhaseVisible)
                {
                    _isPhaseVisible = value;
                    base.RaisePropertyChanged("IsPhaseVisible");
                }
            }
        }

        public bool IsHandleVisible
        {
            get
            {
                return _isHandleVisible;
            }
            set
            {
                if (value != _isHandleVisible)
                {
                    _isHandleVisible = value;
                    base.RaisePropertyChanged("IsHandleVisible");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    this.RaisePropertyChanged("IsSelected");

                    // Runs only when the selection actually changes, and after IsSelected has been
                    // raised, so an override sees the new value.
                    this.UpdateGraphVisibility();
                }
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Empty hook; a derived class can override it to set the magnitude, phase and handle flags
        /// from IsSelected.
        /// </summary>
        public virtual void UpdateGraphVisibility()
        {
            return;
        }

        #endregion public methods
    }
}
