namespace Rennerex.Devices.Modular
{
    /// <summary>
    /// Indicates that the monitor wishes to allow downlaod and analysis of device certification
    /// information.
    /// </summary>
    public interface IProvidesCertificate
    {
        /// <summary>
        /// Certification data from the monitor, exposed for download and analysis.
        /// </summary>
        TemptaleCertificate Certificate { get; }
    }


}
