/*
 * One band of the paging-station PEQ. The constructor binds frequency, gain and bandwidth editors
 * to slots 0 to 2 of the band's own parameter group, records the bypass state passed down by the
 * parent PEQ view model, and computes visibility. UpdateGraphVisibility combines the parent's
 * Magnitude, Phase, Composite and Individual toggles with this band's IsSelected and Bypass to
 * decide which curves and which drag handle are shown. The parent calls it when a view toggle
 * changes, and SetBypassState calls it after bypass changes.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PagingStationPEQFilterProperty_VM : BasePEQFilterProperty_VM
    {
        #region Constructors
        public PagingStationPEQFilterProperty_VM(PagingStationPEQProperty_VM peqPropertyVM, ParameterGroup paramGroupECM, bool bypassed)
            : base(paramGroupECM)
        {
            // Must be assigned before UpdateGraphVisibility runs below, because that method reads
            // the parent's toggles through this field.
            _peqPropertyVM = peqPropertyVM;

            //ECM
            Frequency = new SystemLevel_VM(_paramGroupECM.GetByIndex(_frequencyECMIndex), SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            Gain = new SystemLevel_VM(_paramGroupECM.GetByIndex(_gainECMIndex), SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            Bandwidth = new SystemLevel_VM(_paramGroupECM.GetByIndex(_bandwidthECMIndex), SYSTEMLEVEL_UNITS.NONE, 4, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);

            // Bypass is set before visibility is computed, since the handle rule depends on it.
            this.Bypass = bypassed;
            UpdateGraphVisibility();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// The parent uses this to push its bypass-all state down to the band. Visibility is
        /// recomputed right away so the handle disappears or reappears.
        /// </summary>
        public void SetBypassState(bool bypassed)
        {
            this.Bypass = bypassed;
            UpdateGraphVisibility();
        }
        /// <summary>
        /// Example: the parent has Magnitude, Individual and Composite on. A band that is not
        /// selected and not bypassed shows no magnitude or phase curve, but its handle is visible
        /// because Composite is on. If the same band is bypassed, its handle is hidden whatever the
        /// toggles say.
        /// </summary>
        public override void UpdateGraphVisibility()
        {
            // An individual curve appears only for the selected band, and only when both the curve
            // type and Individual are switched on.
            if (_peqPropertyVM.Magnitude.Value == true)
            {
                this.IsMagnitudeVisible = this.IsSelected && _peqPropertyVM.Individual.Value == true;
            }
            else
            {
                this.IsMagnitudeVisible = false;
            }

            if (_peqPropertyVM.Phase.Value == true)
            {
                this.IsPhaseVisible = this.IsSelected && _peqPropertyVM.Individual.Value == true;
            }
            else
            {
                this.IsPhaseVisible = false;
            }

            // The handle can appear in composite view for every band, or in individual view for
            // the selected band only. In either case a bypassed band never shows it.
            if (_peqPropertyVM.Composite.Value == true || (_peqPropertyVM.Individual.Value == true && this.IsSelected == true))
            {
                if (this.Bypass == false)
                {
                    this.IsHandleVisible = true;
                }
                else
                {
                    this.IsHandleVisible = false;
                }
            }
            else
            {
                this.IsHandleVisible = false;
            }
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Parent PEQ view model that owns this band; its toggles drive this band's visibility.
        /// </summary>
        private PagingStationPEQProperty_VM _peqPropertyVM;
        /// <summary>
        /// The ViewModel to the PEQ property.
        /// </summary>
        public PagingStationPEQProperty_VM PEQPropertyVM
        {
            get
            {
                return _peqPropertyVM;
            }
        }
        /// <summary>
        /// Gets whether or not the filter is bypassed.
        /// </summary>
        public bool Bypass
        {
            // Written only by the constructor and SetBypassState, both of which recompute
            // visibility afterwards.
            get;
            private set;
        }
        #endregion Properties

        #region Constants
        private const int _frequencyECMIndex = 0;
        private const int _gainECMIndex = 1;
        private const int _bandwidthECMIndex = 2;
        #endregion Constants
    }
}
