namespace Rennerex.Interfaces
{
    /// <summary>
    /// The types of possible program status for a device
    /// </summary>
    public enum DeviceProgramType
    {
        /// <summary>
        /// The monitor is single-use overwrite and has not been launched. This is for the Beacon 1, 2, Poseidon, et al
        /// </summary>
        SingleUse = 0,

        /// <summary>
        /// The device is multi-use, and treated as an unprogrammed device. This is used for the TTEx device
        /// </summary>
        MultiUse = 0xC80,

        /// <summary>
        /// The device is a legacy single use device, and is treated as unprogrammed. This is the monitor type for the Tt4, PDT, TTPro, Temptale, and POD devices
        /// </summary>
        SingleUseOverwrite = 1
    }
}
