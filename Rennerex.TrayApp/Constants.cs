/*
 * Holds shared settings for the tray client as static members read directly by other code: version
 * text, hub connection keys, menu labels, the relative monitor-service path, device product IDs,
 * the date format, shipment-tag sizes and file extensions.
 */
using System;

namespace Rennerex.TrayApp
{
    public class Constants
    {
        #region TrayApp

        public static string TRAYAPP_VERSION = "1.0.9";
        public static string TRAYAPP_BUILDNO = "04";

        public static string GROUP_ID = "groupid";
        public static string CLIENT_TYPE = "clienttype";
        public static String HUB_NAME = "RennerexHub";
        public static string TRAYAPP_CLIENT = "TrayApp";
        public static string TRAYAPP_NAME = "Rennerex Monitor Client";

        public static string TRAYAPP_MENU_EXIT = "Exit";
        public static string TRAYAPP_MENU_RECONNECT = "Reconnect";

        // Monitor Service API
        public static string MONITOR_SERVICE_API = "Monitor_v1/api/MonitorData/DownloadBinary";

        /// <summary>
        /// The product IDs mix uint and int types, so comparing a device value against them may
        /// need a cast depending on that value's type.
        /// </summary>
        public const uint PRODUCTID_TT4 = 0;
        public const uint PRODUCTID_TT4PLUS = 1;
        public const uint PRODUCTID_TTRF2 = 2;
        public const int PRODUCTID_TT4MA_BASIC = 5;
        public const int PRODUCTID_TT4MA_USB = 6;

        public const int PRODUCTID_TTULTRA = 10;

        public static string DECRYPT_KEY = "YOUR_KEY";

        /// <summary>
        /// Month comes before day, the year has two digits and hours use a 24-hour clock.
        /// </summary>
        public const string DATETIMEFORMAT = "MM/dd/yy HH:mm:ss";

        public const int TT4MA_NSHIPMENT_TAGS = 10;
        public const string EMPTY_SHIPMENT_TAG_DEF_ID = "000000000000";
        public const string EMPTY_SHIPMENT_TAG = "00000000-0000-0000-0000-000000000000";

        public static string FILETYPE_TTX = ".ttx";
        public static string FILETYPE_TTV = ".ttv";
        #endregion // TrayApp
    }
}
