using System.Collections.Generic;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A meter of a block; its values come from the HAL while the meter is enabled and active: enabling it (or Activate)
    /// sends the list of enabled meters to the connected HAL, whose acknowledgement makes them active
    /// </summary>
    public class Meter : ObservableObject
    {
        private bool _enabled;
        private bool _active;
        private double _meter1DataValue;
        private double _meter2DataValue;
        private double _meter3DataValue;

        internal Meter(Block parentBlock, MSG.Meter message)
            : base(false)
        {
            ParentBlock = parentBlock;
            Message = message;
        }

        #region Public Properties

        public Block ParentBlock { get; private set; }

        public string Name
        {
            get { return Message.name; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    RaisePropertyChanged("Enabled");
                    ParentBlock.ConfigManager.UpdateActiveMeters();
                }
            }
        }

        /// <summary>
        /// The HAL is sending the meter's values
        /// </summary>
        public bool Active
        {
            get { return _active; }
            internal set
            {
                if (_active != value)
                {
                    _active = value;
                    RaisePropertyChanged("Active");
                }
            }
        }

        public double Meter1DataValue
        {
            get { return _meter1DataValue; }
            internal set { _meter1DataValue = value; RaisePropertyChanged("Meter1DataValue"); }
        }

        public double Meter2DataValue
        {
            get { return _meter2DataValue; }
            internal set { _meter2DataValue = value; RaisePropertyChanged("Meter2DataValue"); }
        }

        public double Meter3DataValue
        {
            get { return _meter3DataValue; }
            internal set { _meter3DataValue = value; RaisePropertyChanged("Meter3DataValue"); }
        }

        #endregion

        /// <summary>
        /// Asks the HAL again for the values of the enabled meters
        /// </summary>
        public void Activate()
        {
            ParentBlock.ConfigManager.UpdateActiveMeters();
        }

        internal MSG.Meter Message { get; private set; }

        /// <summary>
        /// The id the HAL's meter messages know the meter by
        /// </summary>
        internal uint MeterID
        {
            get { return Message.meterId; }
        }

        /// <summary>
        /// Takes the HAL's values: level, peak, peak decay
        /// </summary>
        internal void SetValues(IList<float> values)
        {
            if (values.Count > 0)
                Meter1DataValue = values[0];
            if (values.Count > 1)
                Meter2DataValue = values[1];
            if (values.Count > 2)
                Meter3DataValue = values[2];
        }

        internal uint MeterIndex
        {
            get { return Message.meterIndex; }
        }
    }
}
