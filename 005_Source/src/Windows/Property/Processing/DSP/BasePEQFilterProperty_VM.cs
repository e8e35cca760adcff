/*
 * Holds the shared view-model state for one parametric EQ filter: its filter number, its selection
 * flag, its magnitude, phase and handle visibility flags, and three SystemLevel_VM slots for
 * frequency, gain and bandwidth that only derived classes can assign. Each setter raises a change
 * notification only when the value really differs. A change of selection calls the virtual
 * UpdateGraphVisibility hook, which does nothing here, so subclasses decide what selection does to
 * the graph. IsMatch lets callers find the view model built for a given ParameterGroup.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class BasePEQFilterProperty_VM : ViewModelBase
    {
        #region Member Variables

        /// <summary>
        /// Model parameter group this filter wraps. It is protected so subclasses can reach its
        /// parameters, and IsMatch compares against it by reference.
        /// </summary>
        protected ParameterGroup _paramGroupECM;

        private int _filterNumber;
        private bool _isSelected = false;
        /// <summary>
        /// All three visibility flags start true, so a new filter shows magnitude, phase and handle
        /// until something turns them off.
        /// </summary>
        private bool _isMagnitudeVisible = true;
        private bool _isPhaseVisible = true;
        private bool _isHandleVisible = true;
        #endregion

        #region Constructors

        public BasePEQFilterProperty_VM(ParameterGroup paramGroupECM)
            : base()
        {
            _paramGroupECM = paramGroupECM;
        }
        #endregion

        #region Properties and Associated Member Variables
        public SystemLevel_VM Frequency { get; protected set; }
        public SystemLevel_VM Gain { get; protected set; }
        public SystemLevel_VM Bandwidth { get; protected set; }

        public int FilterNumber
        {
            get
            {
                return _filterNumber;
            }
            set
            {
                if (value != _filterNumber)
                {
                    _filterNumber = value;
                    RaisePropertyChanged("FilterNumber");
                }
            }
        }

        public Boolean IsMagnitudeVisible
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

        public Boolean IsPhaseVisible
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

        public Boolean IsHandleVisible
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
                    RaisePropertyChanged("IsSelected");

                    // Runs after the notification and only on a real change, so an override
                    // already sees the new IsSelected value. Setting the same value twice does not
                    // run it again.
                    UpdateGraphVisibility();
                }
            }
        }
        #endregion

        #region Methods
        public virtual void UpdateGraphVisibility()
        {
        }
        /// <summary>
        /// Reference comparison: returns true only for the exact ParameterGroup instance given to
        /// the constructor, not for an equal copy.
        /// </summary>
        public Boolean IsMatch(ParameterGroup paramGroupECM)
        {
            if (_paramGroupECM != paramGroupECM)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
