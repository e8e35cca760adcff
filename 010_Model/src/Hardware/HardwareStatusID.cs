using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Hardware state of a HAL as flags; the view models read it as these flags and as their HOST_STATUS, so it converts
    /// to and from that enum (the flags below HOST_STATUS's own bits mean the same there)
    /// </summary>
    public struct HardwareStatusID
    {
        #region Flags

        private const int NOT_HOST_STATUS = (1 << 20) | (1 << 21);

        /// <summary>
        /// Nothing of the HAL's hardware applies (no HAL)
        /// </summary>
        public static readonly HardwareStatusID NonApplicable = new HardwareStatusID(1 << 20);

        /// <summary>
        /// The HAL is held by a program on another PC
        /// </summary>
        public static readonly HardwareStatusID DeviceConnected = new HardwareStatusID(1 << 21);

        public static readonly HardwareStatusID RemoteFWUpdateActive = new HardwareStatusID((int)HOST_STATUS.HostFirmwareUpdate);

        #endregion

        private readonly int _value;

        private HardwareStatusID(int value)
        {
            _value = value;
        }

        #region Operators

        public static HardwareStatusID operator &(HardwareStatusID a, HardwareStatusID b)
        {
            return new HardwareStatusID(a._value & b._value);
        }

        public static bool operator ==(HardwareStatusID a, HardwareStatusID b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(HardwareStatusID a, HardwareStatusID b)
        {
            return a._value != b._value;
        }

        public static implicit operator HOST_STATUS(HardwareStatusID status)
        {
            return (HOST_STATUS)(status._value & ~NOT_HOST_STATUS);
        }

        public override bool Equals(object obj)
        {
            return obj is HardwareStatusID && ((HardwareStatusID)obj)._value == _value;
        }

        public override int GetHashCode()
        {
            return _value;
        }

        #endregion
    }
}
