/*
 * Keeps a parameter message whose value, range and flags are stored as invariant-culture text, and
 * converts them to numbers on each read. Every value change goes through the RealValue setter or
 * setValue, which clamp to Min and Max, store round-trip text, persist the whole message through
 * the configuration manager and raise change notices. Min and Max setters limit against the
 * absolute bounds, then reassign RealValue to pull the current value into the new range.
 * RatioValue maps the value to and from 0..1, logarithmically on a log taper with positive Min.
 */
using System;
using System.Globalization;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A DSP parameter of a block: its value kept within its range, boxed as its data type names (an ECM value as a float) as the view models convert it
    /// </summary>
    public partial class Parameter : ObservableObject
    {
        #region Constants

        private const uint TAPER_LOG = 1;
        private const uint DATA_TYPE_BOOLEAN = 0;
        private const uint DATA_TYPE_INTEGER = 1;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;

        #endregion

        internal Parameter(ConfigManager configManager, Block parentBlock, MSG.Parameter message)
            : base(false)
        {
            _configManager = configManager;
            ParentBlock = parentBlock;
            Message = message;
        }

        #region Public Properties

        public Block ParentBlock { get; private set; }

        public string Name
        {
            get { return Message.name; }
        }

        /// <summary>
        /// Parameters the HAL's ECM commands address directly
        /// </summary>
        public bool IsECM
        {
            get { return Message.parameterIndexTypeID == 2; }
        }

        public object RealValue
        {
            get
            {
                // Booleans read true for any nonzero number; integers are truncated toward zero,
                // so 2.7 reads as 2.
                if (!IsECM && Message.dataTypeID == DATA_TYPE_BOOLEAN)
                    return toFloat(Message.value) != 0;
                if (!IsECM && Message.dataTypeID == DATA_TYPE_INTEGER)
                    return (int)toFloat(Message.value);
                return toFloat(Message.value);
            }
            // Any convertible input becomes a float and is clamped before storing, e.g. 15 with
            // Max 10 stores 10.
            set { setValue(clamp(Convert.ToSingle(value, CultureInfo.InvariantCulture))); }
        }

        /// <summary>
        /// The value as a number, whatever type RealValue boxes it as
        /// </summary>
        internal float FloatValue
        {
            get { return Convert.ToSingle(RealValue, CultureInfo.InvariantCulture); }
        }

        public object Min
        {
            get { return toFloat(Message.min); }
            set
            {
                // Min never goes below AbsoluteMin; reassigning RealValue re-clamps the current
                // value into the new range before the message is persisted.
                Message.min = toText(Math.Max(Convert.ToSingle(value, CultureInfo.InvariantCulture), toFloat(Message.absoluteMin)));
                RealValue = RealValue;
                write("Min");
            }
        }

        public object Max
        {
            get { return toFloat(Message.max); }
            set
            {
                Message.max = toText(Math.Min(Convert.ToSingle(value, CultureInfo.InvariantCulture), toFloat(Message.absoluteMax)));
                RealValue = RealValue;
                write("Max");
            }
        }

        public object AbsoluteMin
        {
            get { return toFloat(Message.absoluteMin); }
        }

        public object AbsoluteMax
        {
            get { return toFloat(Message.absoluteMax); }
        }

        /// <summary>
        /// The value's place between Min and Max, 0 to 1, on the parameter's taper
        /// </summary>
        public float RatioValue
        {
            get
            {
                float min = toFloat(Message.min), max = toFloat(Message.max), value = toFloat(Message.value);
                // An empty or inverted range yields 0 instead of dividing by zero or a negative
                // span.
                if (max <= min)
                    return 0;
                // Log example: Min 1, Max 100, value 10 gives log 10 / log 100 = 0.5; linear with
                // Min 0, Max 10, value 2.5 gives 0.25. A non-positive Min falls back to linear, as
                // the logarithm needs positive bounds.
                if (Message.taper == TAPER_LOG && min > 0)
                    return (float)(Math.Log(value / min) / Math.Log(max / min));
                return (value - min) / (max - min);
            }
            set
            {
                float min = toFloat(Message.min), max = toFloat(Message.max);
                // The ratio is clamped to 0..1 and mapped back through the same taper, so 0.5 on
                // log Min 1, Max 100 gives 10; the RealValue setter then clamps and persists.
                float ratio = Math.Max(0, Math.Min(1, value));
                if (Message.taper == TAPER_LOG && min > 0)
                    RealValue = (float)(min * Math.Pow(max / min, ratio));
                else
                    RealValue = min + ratio * (max - min);
            }
        }

        /// <summary>
        /// The value at the minimum means off
        /// </summary>
        public bool OffAtMin
        {
            // Accepts "true" in any case or "1"; the setter writes "True" or "False".
            get { return Convert.ToString(Message.offAtMin).ToLower() == "true" || Message.offAtMin == "1"; }
            set
            {
                if (OffAtMin != value)
                {
                    Message.offAtMin = value ? "True" : "False";
                    write("OffAtMin");
                }
            }
        }

        #endregion

        #region Public Methods

        public void Increment(int steps)
        {
            // Starts from the stored value and adds steps times ten to the minus resolution
            // (resolution 2, 3 steps: +0.03); the RealValue setter clamps the result.
            RealValue = toFloat(Message.value) + steps * step();
        }

        public void Decrement(int steps)
        {
            RealValue = toFloat(Message.value) - steps * step();
        }

        #endregion

        #region Internal Members

        internal MSG.Parameter Message { get; private set; }

        internal uint ParameterIndex
        {
            get { return Message.parameterIndex; }
        }

        /// <summary>
        /// Takes the value and range of another parameter of the same type
        /// </summary>
        internal void CopyFrom(Parameter parameter)
        {
            Message.min = parameter.Message.min;
            Message.max = parameter.Message.max;
            Message.offAtMin = parameter.Message.offAtMin;
            // The value is copied without clamping, after the copied range is in place; write
            // persists the whole message once, and the other notices only refresh bindings.
            setValue(toFloat(parameter.Message.value));
            write("Min");
            RaisePropertyChanged("Max");
            RaisePropertyChanged("OffAtMin");
            RaisePropertyChanged("RatioValue");
        }

        #endregion

        #region Private Methods

        private float step()
        {
            return (float)Math.Pow(10, -Message.resolution);
        }

        private float clamp(float value)
        {
            return Math.Max(toFloat(Message.min), Math.Min(toFloat(Message.max), value));
        }

        private void setValue(float value)
        {
            // The text check also rewrites a value whose stored text differs from the round-trip
            // form, such as "0.50" becoming "0.5", though the floats match.
            if (toFloat(Message.value) != value || Message.value != toText(value))
            {
                Message.value = toText(value);
                write("RealValue");
                RaisePropertyChanged("RatioValue");
            }
        }

        private void write(string propertyName)
        {
            // The whole message is written on each change, so value, range and flags are persisted
            // together.
            _configManager.Write(db => db.UpdateParameter(Message, false, true));
            RaisePropertyChanged(propertyName);
        }

        private static float toFloat(string value)
        {
            float result;
            // Null or empty reads as 0; non-numeric text reads as 1 only when it is "true" in any
            // case, so "True" gives 1 and "off" gives 0.
            if (string.IsNullOrEmpty(value))
                return 0;
            if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return value.ToLower() == "true" ? 1 : 0;
        }

        private static string toText(float value)
        {
            // The round-trip format lets toFloat parse back exactly the same float.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
