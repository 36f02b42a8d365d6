/*
 * Reports whether configuring a device succeeded, with its ID and a message.
 */
namespace Rennerex.TrayApp.Model.Configuration
{
    public class ConfigStatus
    {
        public bool IsSuccessful { get; set; }
        public string DeviceID { get; set; }
        public string StatusMessage { get; set; }
    }
}
