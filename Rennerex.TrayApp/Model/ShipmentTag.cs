/*
 * Builds fixed-width ASCII tag fields. The constructor turns null into empty, trims, and forces
 * ASCII. It then cuts or space-pads the ID, list value ID and value to 38 characters and the label
 * to 20. TripShipmentFields later strips that padding in place, after which the widths no longer
 * hold.
 */
using System;
using System.Text;

namespace Rennerex.TrayApp.Model
{
    public class ShipmentTag
    {
        private FlexTagType flexTagType;

        public string TagDefID { get; private set; }
        public string LOVPossibleValueID { get; private set; }
        public string Label { get; private set; }
        public string Value { get; private set; }

        public FlexTagType TagType { get; private set; }
        public int TagIndex { get; private set; }

        public ShipmentTag(string tagdefid, string lovPossibleValueID, string label, string value, FlexTagType flexTagType = FlexTagType.Shipment, int tagindex=0)
        {
            if (string.IsNullOrEmpty(tagdefid)) { tagdefid = string.Empty; }
            if (string.IsNullOrEmpty(lovPossibleValueID)) { lovPossibleValueID = string.Empty; }
            if (string.IsNullOrEmpty(label)) { label = string.Empty; }
            if (string.IsNullOrEmpty(value)) { value = string.Empty; }

            // The ASCII round trip replaces each non-ASCII character with a question mark before
            // truncation, so replaced characters still count toward the width.
            TagDefID = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(tagdefid.Trim()));
            LOVPossibleValueID = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(lovPossibleValueID.Trim()));
            Label = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(label.Trim()));
            Value = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(value.Trim()));

            TagType = flexTagType;

            if (TagDefID.Length > 38) { TagDefID = TagDefID.Substring(0, 38); }
            TagDefID = TagDefID.PadRight(38, ' ');

            if (LOVPossibleValueID.Length > 38) { LOVPossibleValueID = LOVPossibleValueID.Substring(0, 38); }
            LOVPossibleValueID = LOVPossibleValueID.PadRight(38, ' ');

            if (Label.Length > 20) { Label = Label.Substring(0, 20); }
            // Example: the label Pallet becomes Pallet followed by 14 spaces, and a 25-character
            // label keeps only its first 20.
            Label = Label.PadRight(20, ' ');

            if (Value.Length > 38) { Value = Value.Substring(0, 38); }
            Value = Value.PadRight(38, ' ');

            TagIndex = tagindex;
        }

        /// <summary>
        /// Trims all four fields in place, removing the constructor's padding so lengths become
        /// those of the trimmed ASCII text.
        /// </summary>
        public void TripShipmentFields()
        {
            try
            {
                Label = Label?.Trim();
                Value = Value?.Trim();
                TagDefID = TagDefID?.Trim();
                LOVPossibleValueID = LOVPossibleValueID?.Trim();
            }
            catch (Exception)
            {
                // do nothing
            }
        }
    }
}
