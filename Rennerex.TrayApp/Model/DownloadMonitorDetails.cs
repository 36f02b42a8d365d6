/*
 * Carries one device's ID, type, access token, download state and multi-drop flag between callers,
 * with no logic.
 */
namespace Rennerex.TrayApp.Model
{
    public class DownloadMonitorDetails
    {
        public string DeviceId { get; set; }

        public string DeviceType { get; set; }

        public string AccessToken { get; set; }

        public DownloadStates State { get; set; }

        public bool IsMultiDrop { get; set; }
    }
}
