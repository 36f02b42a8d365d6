namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// Indicates that the monitor wishes to provide it's own internal function that sets defaults.
    /// </summary>
    internal interface IProvidesCustomDefaultLoad
    {
        /// <summary>
        /// Called to apply the monitor's own default configuration values.
        /// </summary>
        void SetDefaultConfig();
    }
}
