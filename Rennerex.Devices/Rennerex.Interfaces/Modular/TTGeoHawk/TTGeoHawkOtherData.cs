/*
 * Carries extra GeoHawk values, here only the software version, between a TTGeoHawk object and
 * XML. Generate and ApplyValues copy the values in and out, while Serialize and Deserialize
 * convert them to and from XML bytes.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Rennerex.Devices;
using TT = Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    public class TTGeoHawkOtherData
    {
        public ushort SoftwareVersion { get; set; }

        private TTGeoHawkOtherData()
        {
        }

        public static TTGeoHawkOtherData Generate(TT.TTGeoHawk gr)
        {
            return new TTGeoHawkOtherData {SoftwareVersion = gr.SoftwareVersion};
        }

        public void ApplyValues(TT.TTGeoHawk gr)
        {
            gr.SoftwareVersion = SoftwareVersion;
        }

        public byte[] Serialize()
        {
            using (var ms = new MemoryStream())
            {
                var xs = new XmlSerializer(typeof(TTGeoHawkOtherData));
                xs.Serialize(ms, this);
                return ms.ToArray();
            }
        }

        public static TTGeoHawkOtherData Deserialize(Stream s)
        {
            var xs = new XmlSerializer(typeof(TTGeoHawkOtherData));
            // Prohibiting DTDs and dropping the resolver make input that carries a DTD throw
            // instead of being processed or fetching external resources.
            var settings = new XmlReaderSettings {DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null};
            using (var reader = XmlReader.Create(s, settings))
            {
                return xs.Deserialize(reader) as TTGeoHawkOtherData;
            }
        }
    }
}
