using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    using System;

    /// <summary>
    /// Logic of access to the TempTale4 USB device.
    /// </summary>
    public class TT4USB : TT4
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Gets or sets a value indicating whether [automatic start].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic start]; otherwise, <c>false</c>.
        /// </value>
        internal bool          AutoStart     { get; set; }

        /// <summary>
        /// Gets or sets the pid.
        /// </summary>
        /// <value>
        /// The pid.
        /// </value>
        internal string        PID           { get; set; }

        /// <summary>
        /// Gets or sets the vid.
        /// </summary>
        /// <value>
        /// The vid.
        /// </value>
        internal string        VID           { get; set; }

        /// <summary>
        /// Gets or sets the display string.
        /// </summary>
        /// <value>
        /// The display string.
        /// </value>
        internal string        DisplayString { get; set; }

        /// <summary>
        /// Replaces whatever was in slot 0 on each call and appends the points in list order.
        /// </summary>
        internal void DownloadAllData(List<ushort> rawDataPoints)
        {
            this.sensorData[ 0 ] =
                new LegacySensorData(
                    this.StartTime,
                    this.StartUpDelay,
                    this.MeasurementInterval );

            rawDataPoints.ForEach( rawdp =>
                ( ( LegacySensorData )this.sensorData[ 0 ] ).AddDatapoint( rawdp ) );
        }

        internal override void InitializeForConfiguration()
        {
            base.InitializeForConfiguration();
            // Written after the base call so that this value replaces whatever the base
            // initialization left at byte 31 of page 0.
            this.rennerexConfigPages[ 0U ][ 31 ] = 4;
        }

        /// <summary>
        /// Yields pages in ascending key order. Each page is a copy, so callers cannot change the
        /// stored bytes. Keys are read when enumeration starts, not when this method is called.
        /// </summary>
        internal IEnumerable<byte[]> GetOrderedRennerexConfigPages()
        {
            List<uint> keys = new List<uint>(this.rennerexConfigPages.Keys);
            keys.Sort();
            foreach (uint key in keys)
                yield return (byte[])this.rennerexConfigPages[key].Clone();
        }

        internal IEnumerable <byte[]> GetOrderedUserConfigPages()
        {
            List<uint> keys = new List<uint>(this.userConfigPages.Keys);
            keys.Sort();
            foreach (uint key in keys)
                yield return (byte[])this.userConfigPages[key].Clone();
        }

        internal IEnumerable <byte[]> GetOrderedUserInfoPages()
        {
            List<uint> keys = new List<uint>(this.userInfoPages.Keys);
            keys.Sort();
            foreach (uint key in keys)
                yield return (byte[]) this.userInfoPages[key].Clone();
        }

        public TT4USB()
            : base()
        {
            // Start as empty strings rather than null.
            VID = DisplayString = "";
            PID = "";
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument returnDoc = base.DiffConfiguration(other);

            // The USB properties are compared only when the base result has no Comment element.
            // Otherwise PID, VID and DisplayString differences are added to the same document.
            if (returnDoc.Root.Element("Comment") == null)
            {
                List<string> tt4UsbProperties = new List<string>()
                {
                    "PID", 
                    "VID", 
                    "DisplayString"
                };

                CompareProperties(tt4UsbProperties, other, returnDoc);
            }
            return returnDoc;
        } 
    }
}
