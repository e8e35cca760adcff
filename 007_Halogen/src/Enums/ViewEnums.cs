namespace Elsalix.Rooster.View.Enums
{
    /// <summary>
    /// Status constants used at the GUI only.
    /// </summary>
    public enum DEVICE_STATUS_UI_LEVEL
    {
        /// <summary>
        /// DEFAULT has value zero, so an unset field of this type reads as DEFAULT; keep it first.
        /// </summary>
        DEFAULT,
        OK,         // HAL, DR etc -> Green
        WARNING,    // HAL, DR etc -> Yellow
        ERROR,      // HAL, DR etc -> Red
        UNKNOWN     // RTA, BARTA etc -> Grey
    }

    /// <summary>
    /// Each family with a status will have a "Default" status type.
    /// For all other status types,
    /// Naming convention: FAMILY_TYPE + '_', upper case, underscore-separated, reflecting strhid_device_status_SomethingHere
    /// </summary>
    public enum DEVICE_FAMILY_STATUS_UI_STATE
    {
        /// <summary>
        /// Kept first so default(DEVICE_FAMILY_STATUS_UI_STATE) is DEFAULT; new members must not
        /// take value zero.
        /// </summary>
        DEFAULT,
        ANALOG_INPUT_OK,
        ANALOG_OUTPUT_OK,
        DR_OK,
        DR_WARNING,
        DR_ERROR,        
        EXP_OK,
        EXP_WARNING,
        EXP_ERROR,        
        HAL_OK,
        HAL_WARNING,
        HAL_ERROR,
        LOGIC_OK,
        RELAY_OK,
        RAD_OK,
        RAD_WARNING,
        RAD_ERROR
    }

    public enum AltKeyNav
    {
        KEY_DOWN,
        KEY_UP
    }    

    public enum NAME_TYPE
    {
        DEFAULT,
        CONNECTOR,
        DEVICE,
        EXP,
        HAL,
        PROCESSING_BLOCK,
        PROPERTY
    }
}
