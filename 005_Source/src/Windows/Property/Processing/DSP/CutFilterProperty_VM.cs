/*
 * Presents a low or high cut filter inside a DSP block's property view. It binds the filter's
 * bypass parameter and, optionally, a combined type-and-order parameter, which it splits into
 * separate Type and Order values. It computes whether the filter's curves and handle show on the
 * graph from the parent block's view toggles, this filter's selection and its bypass. Bypass
 * changes are reported to the parent, which recomputes its bypass-all state, and then visibility
 * is refreshed. The parent is acted on only when it is a PEQProperty_VM or a CutProperty_VM; with
 * any other parent, both visibility updates and bypass propagation do nothing.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class CutFilterProperty_VM : BaseCutFilterProperty_VM
    {
        /// <summary>
        /// Bypass has to exist before UpdateGraphVisibility runs, because the handle rule reads
        /// Bypass.Value.
        /// </summary>
        public CutFilterProperty_VM(CUT_TYPE cutType, BaseDSPBlockProperty_VM baseDSPBlockPropertyVM, Parameter parameterFrequency, Parameter parameterBypass)
            : base(cutType, baseDSPBlockPropertyVM, parameterFrequency)
        {
            this.Bypass = new Bool_VM(parameterBypass);
            this.Bypass.OnValueChanged += new Bool_VM.ValueChangedHandler(Bypass_OnValueChanged);

            // Sets the initial curve and handle visibility from the parent's current toggles
            // rather than waiting for the first change.
            this.UpdateGraphVisibility();
        }

        /// <summary>
        /// Chains to the four-argument constructor first, so Bypass and the initial visibility are
        /// already in place. It then adds the selectable type/order list and its bound parameter.
        /// </summary>
        public CutFilterProperty_VM(CUT_TYPE cutType, BaseDSPBlockProperty_VM baseDSPBlockPropertyVM, Parameter parameterFrequency, Parameter parameterBypass, Parameter parameterTypeAndOrder)
            : this(cutType, baseDSPBlockPropertyVM, parameterFrequency, parameterBypass)
        {
            // The list offers first order, four LR orders, seven BW orders and three BES orders,
            // 15 entries in all. The conversion switch below also maps values that are not in this
            // list.
            this.FilterTypes = new ObservableCollection<FILTER_TYPE_ORDER>();
            this.FilterTypes.Add(FILTER_TYPE_ORDER.FIRST_ORDER);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.LR_12);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.LR_24);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.LR_36);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.LR_48);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_12);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_18);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_24);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_30);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_36);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_42);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BW_48);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BES_12);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BES_18);
            this.FilterTypes.Add(FILTER_TYPE_ORDER.BES_24);

            // The change handler is attached before the initial sync below; later edits reach it,
            // but the current value needs the explicit call.
            this.TypeOrder = new FilterType_VM(parameterTypeAndOrder);
            this.TypeOrder.OnValueChanged += new FilterType_VM.ValueChangedHandler(TypeOrder_OnValueChanged);

            // Syncs Type, Order and Alignment once from the parameter's present value, so they are
            // correct before any change event arrives.
            this.convertTypeOrderToTypeANDOrder(this.TypeOrder.Value);
            this.Alignment = this.TypeOrder.Value;
        }

        /// <summary>
        /// Reads the four view toggles from whichever parent type this filter belongs to and
        /// applies the shared visibility rule. With an unrecognised parent, the visibility flags
        /// keep whatever values they had.
        /// </summary>
        public override void UpdateGraphVisibility()
        {
            if (this.BaseDSPBlockPropertyVM is PEQProperty_VM)
            {
                PEQProperty_VM peqPropertyVM = this.BaseDSPBlockPropertyVM as PEQProperty_VM;
                this.updateGraphVisibility(
                    peqPropertyVM.Magnitude.Value,
                    peqPropertyVM.Phase.Value,
                    peqPropertyVM.Composite.Value,
                    peqPropertyVM.Individual.Value);
            }
            else if (this.BaseDSPBlockPropertyVM is CutProperty_VM)
            {
                CutProperty_VM cutPropertyVM = this.BaseDSPBlockPropertyVM as CutProperty_VM;
                this.updateGraphVisibility(
                    cutPropertyVM.Magnitude.Value,
                    cutPropertyVM.Phase.Value,
                    cutPropertyVM.Composite.Value,
                    cutPropertyVM.Individual.Value);
            }
        }

        /// <summary>
        /// FilterTypes and TypeOrder are set only by the five-argument constructor and stay null
        /// when the four-argument one is used.
        /// </summary>
        public ObservableCollection<FILTER_TYPE_ORDER> FilterTypes { get; private set; }
        public FilterType_VM TypeOrder { get; private set; }
        public Bool_VM Bypass { get; private set; }

        #region Event Handlers

        /// <summary>
        /// The parent re-derives its bypass-all checkbox from every filter. Visibility is refreshed
        /// afterwards because the handle is hidden while this filter is bypassed.
        /// </summary>
        private void Bypass_OnValueChanged(bool newValue)
        {
            if (this.BaseDSPBlockPropertyVM is PEQProperty_VM)
            {
                (this.BaseDSPBlockPropertyVM as PEQProperty_VM).ReevaluateBypassAll();
            }
            else if (this.BaseDSPBlockPropertyVM is CutProperty_VM)
            {
                (this.BaseDSPBlockPropertyVM as CutProperty_VM).ReevaluateBypassAll();
            }
            this.UpdateGraphVisibility();
        }

        /// <summary>
        /// Keeps Type, Order and Alignment in step with each new combined value picked by the user
        /// or set in the model.
        /// </summary>
        private void TypeOrder_OnValueChanged(FILTER_TYPE_ORDER newValue)
        {
            this.convertTypeOrderToTypeANDOrder(newValue);
            this.Alignment = newValue;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Splits the combined enum into a family and an order. For example, LR_24 gives Type LR
        /// and Order FOURTH_24, and FIRST_ORDER gives FIRST and FIRST_6. OFF and any value not
        /// listed fall back to NONE for both.
        /// </summary>
        private void convertTypeOrderToTypeANDOrder(FILTER_TYPE_ORDER typeOrder)
        {
            switch (typeOrder)
            {
                case FILTER_TYPE_ORDER.OFF:
                    this.Type = FILTER_TYPE.NONE;
                    this.Order = FILTER_ORDER.NONE;
                    break;
                case FILTER_TYPE_ORDER.LR_12:
                    this.Type = FILTER_TYPE.LR;
                    this.Order = FILTER_ORDER.SECOND_12;
                    break;
                case FILTER_TYPE_ORDER.LR_24:
                    this.Type = FILTER_TYPE.LR;
                    this.Order = FILTER_ORDER.FOURTH_24;
                    break;
                case FILTER_TYPE_ORDER.LR_36:
                    this.Type = FILTER_TYPE.LR;
                    this.Order = FILTER_ORDER.SIXTH_36;
                    break;
                case FILTER_TYPE_ORDER.LR_48:
                    this.Type = FILTER_TYPE.LR;
                    this.Order = FILTER_ORDER.EIGHTH_48;
                    break;
                case FILTER_TYPE_ORDER.BW_12:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.SECOND_12;
                    break;
                case FILTER_TYPE_ORDER.BW_18:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.THIRD_18;
                    break;
                case FILTER_TYPE_ORDER.BW_24:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.FOURTH_24;
                    break;
                case FILTER_TYPE_ORDER.BW_30:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.FIFTH_30;
                    break;
                case FILTER_TYPE_ORDER.BW_36:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.SIXTH_36;
                    break;
                case FILTER_TYPE_ORDER.BW_42:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.SEVENTH_42;
                    break;
                case FILTER_TYPE_ORDER.BW_48:
                    this.Type = FILTER_TYPE.BW;
                    this.Order = FILTER_ORDER.EIGHTH_48;
                    break;
                case FILTER_TYPE_ORDER.BES_12:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.SECOND_12;
                    break;
                case FILTER_TYPE_ORDER.BES_18:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.THIRD_18;
                    break;
                case FILTER_TYPE_ORDER.BES_24:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.FOURTH_24;
                    break;
                case FILTER_TYPE_ORDER.BES_30:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.FIFTH_30;
                    break;
                case FILTER_TYPE_ORDER.BES_36:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.SIXTH_36;
                    break;
                case FILTER_TYPE_ORDER.BES_42:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.SEVENTH_42;
                    break;
                case FILTER_TYPE_ORDER.BES_48:
                    this.Type = FILTER_TYPE.BES;
                    this.Order = FILTER_ORDER.EIGHTH_48;
                    break;
                case FILTER_TYPE_ORDER.FIRST_ORDER:
                    this.Type = FILTER_TYPE.FIRST;
                    this.Order = FILTER_ORDER.FIRST_6;
                    break;
                default:
                    this.Type = FILTER_TYPE.NONE;
                    this.Order = FILTER_ORDER.NONE;
                    break;
            }
        }

        /// <summary>
        /// Magnitude and phase curves show only when their toggle is on, this filter is selected
        /// and individual view is on. The handle shows when composite view is on, or when
        /// individual view is on and this filter is selected, and in either case only while the
        /// filter is not bypassed. For example, with composite on and Bypass true the handle is
        /// hidden; with magnitude on but the filter unselected, the magnitude curve is hidden.
        /// </summary>
        protected void updateGraphVisibility(bool magnitude, bool phase, bool composite, bool individual)
        {
            this.IsMagnitudeVisible = magnitude ? (this.IsSelected ? individual : false) : false;
            this.IsPhaseVisible = phase ? (this.IsSelected ? individual : false) : false;
            this.IsHandleVisible = (composite || (individual && this.IsSelected)) ? (!this.Bypass.Value) : false;
        }

        #endregion
    }
}
