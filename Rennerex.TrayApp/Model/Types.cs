/*
 * Enums for interface kinds, download states and tag kinds, numbered from 0 in declaration order
 * since none set explicit values.
 */
namespace Rennerex.TrayApp.Model
{
    /// <summary>
    /// UNKNOWN is 0 and therefore the default; inserting a member shifts the number of every later
    /// one.
    /// </summary>
    public enum RennerexInterfaceType
    {
        UNKNOWN,
        SERIAL_INTERFACE_PLUS,
        SERIAL_FIXTURE,
        USB_INTERFACE_PLUS,
        USB_RENNEREX_RF_CABLE,
        USB_TT4,
        USB_TT4MA_SERIAL,
        USB_TT4MA_DRIVE,
        TT_MINI,
        USB_VAXALERT_SERIAL,
        USB_VAXALERT_DRIVE,
        USB_TTGEO_SERIAL,
        USB_TTGEO_DRIVE,
        USB_TTGEOHAWK_SERIAL,
        USB_TTGEOHAWK_DATA_DRIVE,
        USB_TTGEOHAWK_FIRMWARE_DRIVE,
        USB_TTDIRECT_DRIVE,
        USB_TTDIRECT_SERIAL,
        USB_TT_MINI_CABLE,
        USB_TTULTRA_DRIVE,
        USB_TTULTRA_SERIAL,
    };

    public enum DownloadStates
    {
        InitialDownload,
        CancelDownload,
        SingleUseRunning,
        MultiUseRunning,
        StopSingleUse,
        StopMultiUse,
        ContinueMultiUse
    };

    public enum FlexTagType
    {
        /// <summary>
        /// Shipment is 0, matching the ShipmentTag constructor default.
        /// </summary>
        Shipment,
        ShippedMonitor
    }
}
