using System.Globalization;

namespace Rennerex.Devices
{
    public class DataConverter
    {
        /// <summary>
        /// Fixed en-US culture without user overrides, so local regional settings never change the
        /// document's number formatting.
        /// </summary>
        private static CultureInfo xmlCulture = new CultureInfo("en-US", false);

        /// <summary>
        /// The device's ttx/ttv document, as <see cref="XmlProcessor.WriteTtxTtv"/> builds it.
        /// </summary>
        public static string AbstractTemptaleToOldXml(AbstractTemptale device)
        {
            return device.GetTTxTTvRepresentation(xmlCulture).ToString();
        }
    }
}
