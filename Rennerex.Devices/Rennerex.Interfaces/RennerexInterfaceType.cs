namespace Rennerex.Interfaces
{
    /// <summary>
    /// The Rennerex interface types, representing physical devices
    /// </summary>
    /// <remarks>
    /// If you wish to add new types, they must be added above the UNKNOWN row to preserve database integrity 
    /// in that any interface types added to analytics must be added to the XML file containing the
    /// sequential list of interftace types
    /// </remarks>
    public enum RennerexInterfaceType
    {
        /// <summary>
        /// The enum type is unknown
        /// </summary>
         UNKNOWN,
        /// <summary>
         /// The serial Temptale interface
        /// </summary>
        SERIAL_INTERFACE_PLUS,
        /// <summary>
        /// The legacy serial Temptale fixture
        /// </summary>
        SERIAL_FIXTURE,
        /// <summary>
        /// The USB version of the Temptale interface, with or without the authentication key
        /// </summary>
        USB_INTERFACE_PLUS,
        /// <summary>
        /// The Rennerex cable, which uses older RF communication technology to communicate with a Temptale device
        /// </summary>
        USB_RENNEREX_RF_CABLE,
        /// <summary>
        /// The Tt4 in drive mode
        /// </summary>
        USB_TT4,
        /// <summary>
        /// The Tt4MA in serial mode
        /// </summary>
        USB_TT4MA_SERIAL,
        /// <summary>
        /// The Tt4Ma in drive mode
        /// </summary>
        USB_TT4MA_DRIVE,
        /// <summary>
        /// The Tt4Mini in drive mode
        /// </summary>
        TT_MINI,
        /// <summary>
        /// The VaxAlert in serial mode
        /// </summary>
        USB_VAXALERT_SERIAL,
        /// <summary>
        /// The VaxAlert in drive mode
        /// </summary>
        USB_VAXALERT_DRIVE,
        /// <summary>
        /// Tt4Geo in serial mode
        /// </summary>
        USB_TTGEO_SERIAL,

        /// <summary>
        /// Tt4Geo in drive mode
        /// </summary>
        USB_TTGEO_DRIVE,

        /// <summary>
        /// Tt4GeoHawk in serial mode
        /// </summary>
        USB_TTGEOHAWK_SERIAL,

        /// <summary>
        /// Tt4GeoHawk in drive mode, specifically for data download
        /// </summary>
        USB_TTGEOHAWK_DATA_DRIVE,

        /// <summary>
        /// Tt4GeoHawk in drive mode, specifically for firmware upgrade
        /// </summary>
        USB_TTGEOHAWK_FIRMWARE_DRIVE,

        /// <summary>
        /// Tt4Direct in drive mode
        /// </summary>
        USB_TTDIRECT_DRIVE,

        /// <summary>
        /// Tt4Direct in serial mode
        /// </summary>
        USB_TTDIRECT_SERIAL,

        /// <summary>
        /// Tt4Mini cable
        /// </summary>
        USB_TT_MINI_CABLE,


        /// <summary>
        /// TtUltra in drive mode
        /// </summary>
        USB_TTULTRA_DRIVE,
        /// <summary>
        ///  TtUltra in serial mode
        ///  TtMicro in drive mode
        /// </summary>
        USB_TTULTRA_SERIAL
    }
}
