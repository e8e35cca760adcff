/*
 * Presents one parametric EQ band of a PEQ block. It builds frequency, gain, bandwidth and bypass
 * view models from fixed positions in the band's ECM parameter group. Graph visibility follows the
 * same rule as the cut filters, using the owning PEQProperty_VM's view toggles, this band's
 * selection and its bypass. A bypass change asks the owner to recompute its bypass-all checkbox
 * before visibility is refreshed.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PEQFilterProperty_VM : BasePEQFilterProperty_VM
    {
        #region Attributes

        /// <summary>
        /// Positions 4 to 7 of the band's ECM parameter group; positions 0 to 3 are not read by
        /// this class.
        /// </summary>
        private const int _frequencyECMIndex = 4;
        private const int _gainECMIndex = 5;
        private const int _bandwidthECMIndex = 6;
        private const int _bypassECMIndex = 7;
        private PEQProperty_VM _peqPropertyVM;

        #endregion

        #region Constructors

        public PEQFilterProperty_VM(PEQProperty_VM peqPropertyVM, ParameterGroup paramGroupECM)
            : base(paramGroupECM)
        {
            // The owner must be stored before UpdateGraphVisibility at the end of the constructor,
            // because that method reads the owner's Magnitude, Phase, Composite and Individual
            // toggles.
            this._peqPropertyVM = peqPropertyVM;

            this.Frequency = new SystemLevel_VM(this._paramGroupECM[PEQFilterProperty_VM._frequencyECMIndex], SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
            this.Gain = new SystemLevel_VM(this._paramGroupECM[PEQFilterProperty_VM._gainECMIndex], SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
            this.Bandwidth = new SystemLevel_VM(this._paramGroupECM[PEQFilterProperty_VM._bandwidthECMIndex], SYSTEMLEVEL_UNITS.OCT, 4, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
            this.Bypass = new Bool_VM(this._paramGroupECM[PEQFilterProperty_VM._bypassECMIndex]);
            this.Bypass.OnValueChanged += new Bool_VM.ValueChangedHandler(Bypass_OnValueChanged);

            this.UpdateGraphVisibility();
        }

        #endregion

        /// <summary>
        /// Curves show only when their toggle is on, the band is selected and individual view is
        /// on. The handle shows for composite view, or for individual view on a selected band, and
        /// only while the band is not bypassed.
        /// </summary>
        public override void UpdateGraphVisibility()
        {
            if (this._peqPropertyVM.Magnitude.Value)
            {
                this.IsMagnitudeVisible = this.IsSelected ? this._peqPropertyVM.Individual.Value : false;
            }
            else
            {
                this.IsMagnitudeVisible = false;
            }

            if (this._peqPropertyVM.Phase.Value)
            {
                this.IsPhaseVisible = this.IsSelected ? this._peqPropertyVM.Individual.Value : false;
            }
            else
            {
                this.IsPhaseVisible = false;
            }

            this.IsHandleVisible = (this._peqPropertyVM.Composite.Value || (this._peqPropertyVM.Individual.Value && this.IsSelected)) ? (!this.Bypass.Value) : false;
        }

        public PEQProperty_VM PEQPropertyVM
        {
            get
            {
                return this._peqPropertyVM;
            }
        }
        public Bool_VM Bypass { get; private set; }

        #region Event Handlers

        /// <summary>
        /// While the owner is itself setting every bypass, ReevaluateBypassAll returns at once, so
        /// a bulk change does not flip the checkbox part-way through.
        /// </summary>
        private void Bypass_OnValueChanged(bool newValue)
        {
            this._peqPropertyVM.ReevaluateBypassAll();
            this.UpdateGraphVisibility();
        }

        #endregion
    }
}
