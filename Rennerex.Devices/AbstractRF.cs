/*
 * Extends the TT4 device's XML round trip with RF settings. GetXDocument takes the base document
 * and inserts an EUID after SerialNumber, two values under RennerexConfiguration, an
 * RFConfiguration block after UserConfiguration and a Locations list after Sensor. PopulateFromXml
 * reads the same paths back, while PopulateFromOldXml reads root-level elements. Every override
 * calls its base first and then walks child elements by name, so a missing element makes Element
 * return null and the next call throw.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Rennerex.Devices
{
	public abstract class AbstractRF : TT4
	{	
		/// <summary>
		/// Extended memory allocation offset
		/// </summary>
		public virtual byte ExtendedMemoryOffset { get; internal set; }
		
		/// <summary>
		/// Wakeup interval
		/// </summary>
		public virtual byte WakeupInterval { get; internal set; }

		/// <summary>
		/// Application ID
		/// </summary>
		public virtual byte ApplicationID { get; internal set; }
		
		/// <summary>
		/// Customer ID
		/// </summary>
		public virtual uint CustomerID { get; internal set; }
		
		/// <summary>
		/// Extended Unique RF Identifier
		/// </summary>
		public virtual string EUID { get; internal set; }
		
		/// <summary>
		/// Number of location tags
		/// </summary>
		public abstract byte NumberOfLocationTags {get;}
				
		/// <summary>
		/// Remembered locations
		/// </summary>
		public abstract List<LocationTag> Locations {get;}
		
		protected override XDocument GetXDocument(CultureInfo xmlCulture)
		{
			XDocument o = base.GetXDocument(xmlCulture);
			
			// EUID is inserted right after SerialNumber rather than appended, so it keeps that
			// position among Data's children.
			o.Element("Data").Element("SerialNumber").AddAfterSelf(new XElement("EUID",EUID));
			
			o.Element("Data").Element("Configuration").Element("RennerexConfiguration").Add(
				new XElement("ExtendedMemoryOffset", ExtendedMemoryOffset),
				new XElement("WakeupInterval", WakeupInterval));
				
			// NumberOfLocationTags has no setter here, so it is written out but never read back by
			// PopulateFromXml.
			o.Element("Data").Element("Configuration").Element("UserConfiguration").AddAfterSelf(
				new XElement("RFConfiguration",
					new XElement("ApplicationID",ApplicationID),
					new XElement("CustomerID", CustomerID),
					new XElement("NumberOfLocationTags", NumberOfLocationTags)));
			
			XElement loc = new XElement("Locations");
			// Numbering is 1-based, so three tags get number attributes 1, 2 and 3 in list order.
			int i = 1;
			foreach (LocationTag l in this.Locations)
            {
                // The time is formatted with xmlCulture, and the location ID becomes the element's
                // text.
                loc.Add(new XElement("Location", new XAttribute("number", i), new XAttribute("time", l.Time.ToString(xmlCulture)), l.LocationID));
                i++;
            }

            o.Element("Data").Element("Sensor").AddAfterSelf(loc);
			
			return o;
		}

		/// <summary>
		/// Populate from old XML format
		/// </summary>
		internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
		{
			base.PopulateFromOldXml (xdoc, xmlCulture);
			
			// The old format stores these as direct children of the root, some under shorter names
			// such as ExtMemOffset.
			ExtendedMemoryOffset = Utilities.ExtractValueOrDefault<byte>(xdoc.Root, "ExtMemOffset", xmlCulture, Convert.ToByte);
			WakeupInterval = Utilities.ExtractValueOrDefault<byte>(xdoc.Root, "WakeupInterval", xmlCulture, Convert.ToByte);
			
			ApplicationID = Utilities.ExtractValueOrDefault<byte>(xdoc.Root, "ApplicationID", xmlCulture, Convert.ToByte);
			CustomerID = Utilities.ExtractValueOrDefault<uint>(xdoc.Root, "CustomerID", xmlCulture, Convert.ToUInt32);
			
			// Only the old-format EUID is upper-cased, so "ab12" becomes "AB12", while
			// PopulateFromXml keeps the stored text as is.
			EUID = Utilities.ExtractValueOrDefault<string>(xdoc.Root, "EUID", xmlCulture, Convert.ToString).ToUpper();
		}
		
		internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
		{
			base.PopulateFromXml(xdoc, xmlCulture);
						
			EUID = xdoc.Element("Data").Element("EUID").Value;
			
			XElement config = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
			
			// Convert.ToByte throws on text that is not a number from 0 to 255.
			ExtendedMemoryOffset = Convert.ToByte(config.Element("ExtendedMemoryOffset").Value, xmlCulture);
			WakeupInterval = Convert.ToByte(config.Element("WakeupInterval").Value, xmlCulture);
			
			config = xdoc.Element("Data").Element("Configuration").Element("RFConfiguration");
			
			ApplicationID = Convert.ToByte(config.Element("ApplicationID").Value, xmlCulture);
			CustomerID = Convert.ToUInt32(config.Element("CustomerID").Value, xmlCulture);
		}
		
		/// <summary>
		/// Shows the difference between two templates
		/// </summary>
		/// <param name="other">Template to compare with</param>
		public override XDocument DiffConfiguration(AbstractTemptale other)
		{		
			XDocument result = base.DiffConfiguration (other);
						
			// RF properties are compared only when the base diff added no Comment element.
			if (result.Root.Element("Comment") == null)
			{
				List<string> props = new List<string>(){
					"ExtendedMemoryOffset",
					"WakeupInterval",
				
					"ApplicationID",
					"CustomerID",
					"EUID"};
				
				CompareProperties(props, other, result);
			}
						
			return result;
		}
		
		/// <summary>
		/// Location tag
		/// </summary>
		public struct LocationTag
        {
            public DateTime Time { get; internal set; }
            public UInt64 LocationID { get; internal set; }
        }
	}
}
