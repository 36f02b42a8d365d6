/*
 * Holds one certification record as a protobuf-net message of 24 optional fields, tags 1 to 24:
 * two bools, one int, twelve floats and nine strings. Each public property reads and writes a
 * private nullable backing field, so a field that was never set is kept apart from one that holds
 * its default value. For each field, a Specified property, a ShouldSerialize method and a Reset
 * method all read or clear that same nullability, and protobuf-net uses them to decide which
 * fields go on the wire. Tags the contract does not declare are held in an extension object, so
 * decoding and then re-encoding keeps them.
 */
namespace com.zenmera.protobuf.greylock
{
  
    /// <summary>
    /// Serializable marks the type for the runtime's own serializers. ProtoContract registers the
    /// class with protobuf-net under the message name GreylockCertification, and the member tags
    /// below define its wire layout.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = @"GreylockCertification")]
    public class GreylockCertification : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing fields are nullable value types, or strings, so null means "not present". A new
        /// instance starts with every field null and no extension object, so it encodes to an empty
        /// message.
        /// </summary>
        private bool? _TT_3PT_CERT_ENABLE;
        /// <summary>
        /// The nine string fields keep null for "absent", while their public getters turn null into
        /// an empty string.
        /// </summary>
        private string _TT_3PT_CERT_TESTER_NAME;
        private string _TT_3PT_CERT_VALIDATED_DATE;
        private string _TT_3PT_CERT_VALIDATED_TIME;
        /// <summary>
        /// The only integer field. It uses ZigZag encoding, so the same setting must be used by
        /// every reader of tag 5.
        /// </summary>
        private int? _TT_3PT_CERT_NIST_CHAMBER;
        private string _TT_3PT_CERT_NIST_LOGGER;
        private string _TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER;
        /// <summary>
        /// The twelve float fields, tags 8 to 19, are all declared FixedSize, so each present one
        /// costs four bytes of payload whatever its value.
        /// </summary>
        private float? _TT_3PT_CERT_STD_READING_POINT_1;
        private float? _TT_3PT_CERT_STD_READING_POINT_2;
        private float? _TT_3PT_CERT_STD_READING_POINT_3;
        private float? _TT_3PT_CERT_TOLERANCE_POINT_1;
        private float? _TT_3PT_CERT_TOLERANCE_POINT_2;
        private float? _TT_3PT_CERT_TOLERANCE_POINT_3;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_1_READING;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_2_READING;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_3_READING;
        private float? _TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE;
        /// <summary>
        /// The second bool field, tag 20. Like tag 1 it reads false when absent.
        /// </summary>
        private bool? _TT_3PT_CERT_TEST_PASS;
        private string _TT_3PT_CERT_NIST_FILE_NAME;
        private string _TT_3PT_CERT_SETPOINT_TIME_1;
        private string _TT_3PT_CERT_SETPOINT_TIME_2;
        private string _TT_3PT_CERT_SETPOINT_TIME_3;
        /// <summary>
        /// Store for fields read from the wire whose tags this class does not declare. It stays
        /// null until GetExtensionObject is called with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag 1. IsRequired = false lets a message without this tag decode without error, and the
        /// backing field then stays null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"TT_3PT_CERT_ENABLE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TT_3PT_CERT_ENABLE
        {
            // When unset, the getter returns false. A caller therefore cannot tell "unset" from an
            // explicit false here and must read TT_3PT_CERT_ENABLESpecified.
            get { return _TT_3PT_CERT_ENABLE ?? default(bool); }
            // Any assignment, even false, makes the field present, so the value is written on the
            // next encode.
            set { _TT_3PT_CERT_ENABLE = value; }
        }
        /// <summary>
        /// XmlIgnore keeps this flag out of XML output, and Browsable(false) hides it in property
        /// grids. protobuf-net treats a bool property named after a member plus "Specified" as that
        /// member's presence flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_ENABLESpecified
        {
            // True only after the property was assigned or the tag was decoded.
            get { return _TT_3PT_CERT_ENABLE != null; }
            // The setter acts only when the request would change presence. True on an unset field
            // stores the getter's default. False on a set field nulls it. The other two cases do
            // nothing. Example: on an unset field, Specified = true stores false, and encode then
            // writes tag 1 as false. On a field holding true, Specified = false clears it, and the
            // getter returns false again.
            set { if(value == (_TT_3PT_CERT_ENABLE==null)) _TT_3PT_CERT_ENABLE = value ? TT_3PT_CERT_ENABLE : (bool?)null; }
        }
        /// <summary>
        /// Private, but protobuf-net finds ShouldSerialize methods by name and skips the member
        /// when this returns false, so unset fields are left off the wire.
        /// </summary>
        private bool ShouldSerializeTT_3PT_CERT_ENABLE() { return TT_3PT_CERT_ENABLESpecified; }
        /// <summary>
        /// protobuf-net finds Reset methods by name. This one clears presence through the Specified
        /// setter, so the field goes back to null rather than to false.
        /// </summary>
        private void ResetTT_3PT_CERT_ENABLE() { TT_3PT_CERT_ENABLESpecified = false; } 

        /// <summary>
        /// Tag 2, a length-delimited string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"TT_3PT_CERT_TESTER_NAME", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_TESTER_NAME
        {
            // An unset string reads as "" rather than null, so callers need the Specified flag to
            // tell an absent value from an empty one.
            get { return _TT_3PT_CERT_TESTER_NAME ?? ""; }
            // Assigning null here unsets the field and drops it from the output. Assigning ""
            // keeps it present, so encode writes a zero-length string.
            set { _TT_3PT_CERT_TESTER_NAME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TESTER_NAMESpecified
        {
            get { return _TT_3PT_CERT_TESTER_NAME != null; }
            // For strings, Specified = true on an unset field stores the "" from the getter. The
            // field becomes present with length zero.
            set { if(value == (_TT_3PT_CERT_TESTER_NAME==null)) _TT_3PT_CERT_TESTER_NAME = value ? TT_3PT_CERT_TESTER_NAME : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TESTER_NAME() { return TT_3PT_CERT_TESTER_NAMESpecified; }
        private void ResetTT_3PT_CERT_TESTER_NAME() { TT_3PT_CERT_TESTER_NAMESpecified = false; } 

        /// <summary>
        /// Tag 3. The date is kept as plain text, and no format is checked or parsed in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"TT_3PT_CERT_VALIDATED_DATE", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_VALIDATED_DATE
        {
            // Returns the stored text unchanged, or "" when absent.
            get { return _TT_3PT_CERT_VALIDATED_DATE ?? ""; }
            set { _TT_3PT_CERT_VALIDATED_DATE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_VALIDATED_DATESpecified
        {
            get { return _TT_3PT_CERT_VALIDATED_DATE != null; }
            set { if(value == (_TT_3PT_CERT_VALIDATED_DATE==null)) _TT_3PT_CERT_VALIDATED_DATE = value ? TT_3PT_CERT_VALIDATED_DATE : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_VALIDATED_DATE() { return TT_3PT_CERT_VALIDATED_DATESpecified; }
        private void ResetTT_3PT_CERT_VALIDATED_DATE() { TT_3PT_CERT_VALIDATED_DATESpecified = false; } 

        /// <summary>
        /// Tag 4. The time is stored separately from the date in tag 3, and this class never
        /// combines the two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"TT_3PT_CERT_VALIDATED_TIME", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_VALIDATED_TIME
        {
            get { return _TT_3PT_CERT_VALIDATED_TIME ?? ""; }
            set { _TT_3PT_CERT_VALIDATED_TIME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_VALIDATED_TIMESpecified
        {
            get { return _TT_3PT_CERT_VALIDATED_TIME != null; }
            // Same presence rules as the other string flags. Toggling false then true on a set
            // field loses the old text and leaves "".
            set { if(value == (_TT_3PT_CERT_VALIDATED_TIME==null)) _TT_3PT_CERT_VALIDATED_TIME = value ? TT_3PT_CERT_VALIDATED_TIME : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_VALIDATED_TIME() { return TT_3PT_CERT_VALIDATED_TIMESpecified; }
        private void ResetTT_3PT_CERT_VALIDATED_TIME() { TT_3PT_CERT_VALIDATED_TIMESpecified = false; } 

        /// <summary>
        /// Tag 5. ZigZag maps signed values to unsigned ones before varint encoding (0→0, -1→1,
        /// 1→2, -2→3). Small negative numbers therefore take one byte, where a plain negative int32
        /// varint takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"TT_3PT_CERT_NIST_CHAMBER", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int TT_3PT_CERT_NIST_CHAMBER
        {
            // Reads 0 when unset, so 0 is ambiguous without the Specified flag.
            get { return _TT_3PT_CERT_NIST_CHAMBER ?? default(int); }
            set { _TT_3PT_CERT_NIST_CHAMBER = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_NIST_CHAMBERSpecified
        {
            get { return _TT_3PT_CERT_NIST_CHAMBER != null; }
            // Example: on an unset field, Specified = true stores 0, and encode writes tag 5 with
            // ZigZag value 0 as a single byte.
            set { if(value == (_TT_3PT_CERT_NIST_CHAMBER==null)) _TT_3PT_CERT_NIST_CHAMBER = value ? TT_3PT_CERT_NIST_CHAMBER : (int?)null; }
        }
        /// <summary>
        /// Returning false here is what keeps tag 5 out of the output when nothing was assigned.
        /// </summary>
        private bool ShouldSerializeTT_3PT_CERT_NIST_CHAMBER() { return TT_3PT_CERT_NIST_CHAMBERSpecified; }
        private void ResetTT_3PT_CERT_NIST_CHAMBER() { TT_3PT_CERT_NIST_CHAMBERSpecified = false; } 

        /// <summary>
        /// Tag 6, a string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"TT_3PT_CERT_NIST_LOGGER", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_NIST_LOGGER
        {
            // Null becomes "", as with every string property in this class.
            get { return _TT_3PT_CERT_NIST_LOGGER ?? ""; }
            set { _TT_3PT_CERT_NIST_LOGGER = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_NIST_LOGGERSpecified
        {
            get { return _TT_3PT_CERT_NIST_LOGGER != null; }
            set { if(value == (_TT_3PT_CERT_NIST_LOGGER==null)) _TT_3PT_CERT_NIST_LOGGER = value ? TT_3PT_CERT_NIST_LOGGER : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_NIST_LOGGER() { return TT_3PT_CERT_NIST_LOGGERSpecified; }
        private void ResetTT_3PT_CERT_NIST_LOGGER() { TT_3PT_CERT_NIST_LOGGERSpecified = false; } 

        /// <summary>
        /// Tag 7, a string. Only its name ties it to the integer in tag 5; the class keeps no link
        /// between them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER
        {
            // Reads "" when absent.
            get { return _TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER ?? ""; }
            set { _TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBERSpecified
        {
            get { return _TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER != null; }
            set { if(value == (_TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER==null)) _TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER = value ? TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER() { return TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBERSpecified; }
        private void ResetTT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBER() { TT_3PT_CERT_NIST_CHAMBER_SERIAL_NUMBERSpecified = false; } 

        /// <summary>
        /// Tag 8. FixedSize writes the float under the fixed32 wire type, four bytes, which is the
        /// standard protobuf form for float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"TT_3PT_CERT_STD_READING_POINT_1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_STD_READING_POINT_1
        {
            // Reads 0f when unset. Since 0f is also a real value, presence must come from
            // TT_3PT_CERT_STD_READING_POINT_1Specified.
            get { return _TT_3PT_CERT_STD_READING_POINT_1 ?? default(float); }
            // Any float is stored as given, including NaN or infinity, and it counts as present.
            set { _TT_3PT_CERT_STD_READING_POINT_1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_STD_READING_POINT_1Specified
        {
            get { return _TT_3PT_CERT_STD_READING_POINT_1 != null; }
            // Specified = true on an unset field stores 0f, and that 0f is then encoded as four
            // zero bytes.
            set { if(value == (_TT_3PT_CERT_STD_READING_POINT_1==null)) _TT_3PT_CERT_STD_READING_POINT_1 = value ? TT_3PT_CERT_STD_READING_POINT_1 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_STD_READING_POINT_1() { return TT_3PT_CERT_STD_READING_POINT_1Specified; }
        private void ResetTT_3PT_CERT_STD_READING_POINT_1() { TT_3PT_CERT_STD_READING_POINT_1Specified = false; } 

        /// <summary>
        /// Tag 9, same float handling as tag 8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"TT_3PT_CERT_STD_READING_POINT_2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_STD_READING_POINT_2
        {
            get { return _TT_3PT_CERT_STD_READING_POINT_2 ?? default(float); }
            set { _TT_3PT_CERT_STD_READING_POINT_2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_STD_READING_POINT_2Specified
        {
            get { return _TT_3PT_CERT_STD_READING_POINT_2 != null; }
            set { if(value == (_TT_3PT_CERT_STD_READING_POINT_2==null)) _TT_3PT_CERT_STD_READING_POINT_2 = value ? TT_3PT_CERT_STD_READING_POINT_2 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_STD_READING_POINT_2() { return TT_3PT_CERT_STD_READING_POINT_2Specified; }
        private void ResetTT_3PT_CERT_STD_READING_POINT_2() { TT_3PT_CERT_STD_READING_POINT_2Specified = false; } 

        /// <summary>
        /// Tag 10, same float handling as tags 8 and 9.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"TT_3PT_CERT_STD_READING_POINT_3", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_STD_READING_POINT_3
        {
            get { return _TT_3PT_CERT_STD_READING_POINT_3 ?? default(float); }
            set { _TT_3PT_CERT_STD_READING_POINT_3 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_STD_READING_POINT_3Specified
        {
            get { return _TT_3PT_CERT_STD_READING_POINT_3 != null; }
            set { if(value == (_TT_3PT_CERT_STD_READING_POINT_3==null)) _TT_3PT_CERT_STD_READING_POINT_3 = value ? TT_3PT_CERT_STD_READING_POINT_3 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_STD_READING_POINT_3() { return TT_3PT_CERT_STD_READING_POINT_3Specified; }
        private void ResetTT_3PT_CERT_STD_READING_POINT_3() { TT_3PT_CERT_STD_READING_POINT_3Specified = false; } 

        /// <summary>
        /// Tag 11. Tolerances are stored exactly as given; nothing in this class compares them with
        /// the readings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"TT_3PT_CERT_TOLERANCE_POINT_1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TOLERANCE_POINT_1
        {
            // 0f when absent.
            get { return _TT_3PT_CERT_TOLERANCE_POINT_1 ?? default(float); }
            set { _TT_3PT_CERT_TOLERANCE_POINT_1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TOLERANCE_POINT_1Specified
        {
            get { return _TT_3PT_CERT_TOLERANCE_POINT_1 != null; }
            set { if(value == (_TT_3PT_CERT_TOLERANCE_POINT_1==null)) _TT_3PT_CERT_TOLERANCE_POINT_1 = value ? TT_3PT_CERT_TOLERANCE_POINT_1 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TOLERANCE_POINT_1() { return TT_3PT_CERT_TOLERANCE_POINT_1Specified; }
        private void ResetTT_3PT_CERT_TOLERANCE_POINT_1() { TT_3PT_CERT_TOLERANCE_POINT_1Specified = false; } 

        /// <summary>
        /// Tag 12, a fixed-size float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"TT_3PT_CERT_TOLERANCE_POINT_2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TOLERANCE_POINT_2
        {
            get { return _TT_3PT_CERT_TOLERANCE_POINT_2 ?? default(float); }
            set { _TT_3PT_CERT_TOLERANCE_POINT_2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TOLERANCE_POINT_2Specified
        {
            get { return _TT_3PT_CERT_TOLERANCE_POINT_2 != null; }
            set { if(value == (_TT_3PT_CERT_TOLERANCE_POINT_2==null)) _TT_3PT_CERT_TOLERANCE_POINT_2 = value ? TT_3PT_CERT_TOLERANCE_POINT_2 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TOLERANCE_POINT_2() { return TT_3PT_CERT_TOLERANCE_POINT_2Specified; }
        private void ResetTT_3PT_CERT_TOLERANCE_POINT_2() { TT_3PT_CERT_TOLERANCE_POINT_2Specified = false; } 

        /// <summary>
        /// Tag 13, a fixed-size float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"TT_3PT_CERT_TOLERANCE_POINT_3", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TOLERANCE_POINT_3
        {
            get { return _TT_3PT_CERT_TOLERANCE_POINT_3 ?? default(float); }
            set { _TT_3PT_CERT_TOLERANCE_POINT_3 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TOLERANCE_POINT_3Specified
        {
            get { return _TT_3PT_CERT_TOLERANCE_POINT_3 != null; }
            set { if(value == (_TT_3PT_CERT_TOLERANCE_POINT_3==null)) _TT_3PT_CERT_TOLERANCE_POINT_3 = value ? TT_3PT_CERT_TOLERANCE_POINT_3 : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TOLERANCE_POINT_3() { return TT_3PT_CERT_TOLERANCE_POINT_3Specified; }
        private void ResetTT_3PT_CERT_TOLERANCE_POINT_3() { TT_3PT_CERT_TOLERANCE_POINT_3Specified = false; } 

        /// <summary>
        /// Tag 14. Reading and variance are separate fields, and this class does not derive the
        /// variance from the reading and the standard value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_1_READING", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_1_READING
        {
            // 0f when absent. Check the Specified flag before treating a zero reading as measured.
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_1_READING ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_1_READING = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_1_READINGSpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_1_READING != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_1_READING==null)) _TT_3PT_CERT_TEST_RESULT_POINT_1_READING = value ? TT_3PT_CERT_TEST_RESULT_POINT_1_READING : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_1_READING() { return TT_3PT_CERT_TEST_RESULT_POINT_1_READINGSpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_1_READING() { TT_3PT_CERT_TEST_RESULT_POINT_1_READINGSpecified = false; } 

        /// <summary>
        /// Tag 15. The variance is stored as sent, with no sign or range check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCESpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE==null)) _TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE = value ? TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE() { return TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCESpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCE() { TT_3PT_CERT_TEST_RESULT_POINT_1_VARIANCESpecified = false; } 

        /// <summary>
        /// Tag 16, a fixed-size float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_2_READING", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_2_READING
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_2_READING ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_2_READING = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_2_READINGSpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_2_READING != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_2_READING==null)) _TT_3PT_CERT_TEST_RESULT_POINT_2_READING = value ? TT_3PT_CERT_TEST_RESULT_POINT_2_READING : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_2_READING() { return TT_3PT_CERT_TEST_RESULT_POINT_2_READINGSpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_2_READING() { TT_3PT_CERT_TEST_RESULT_POINT_2_READINGSpecified = false; } 

        /// <summary>
        /// Tag 17, a fixed-size float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCESpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE==null)) _TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE = value ? TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE() { return TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCESpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCE() { TT_3PT_CERT_TEST_RESULT_POINT_2_VARIANCESpecified = false; } 

        /// <summary>
        /// Tag 18, a fixed-size float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_3_READING", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_3_READING
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_3_READING ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_3_READING = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_3_READINGSpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_3_READING != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_3_READING==null)) _TT_3PT_CERT_TEST_RESULT_POINT_3_READING = value ? TT_3PT_CERT_TEST_RESULT_POINT_3_READING : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_3_READING() { return TT_3PT_CERT_TEST_RESULT_POINT_3_READINGSpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_3_READING() { TT_3PT_CERT_TEST_RESULT_POINT_3_READINGSpecified = false; } 

        /// <summary>
        /// Tag 19, the last of the twelve float fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE ?? default(float); }
            set { _TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCESpecified
        {
            get { return _TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE != null; }
            set { if(value == (_TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE==null)) _TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE = value ? TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE : (float?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE() { return TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCESpecified; }
        private void ResetTT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCE() { TT_3PT_CERT_TEST_RESULT_POINT_3_VARIANCESpecified = false; } 

        /// <summary>
        /// Tag 20. The pass flag is stored as sent; it is not computed from the readings, variances
        /// or tolerances in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"TT_3PT_CERT_TEST_PASS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool TT_3PT_CERT_TEST_PASS
        {
            // Reads false when unset, so a missing result and a failed one look the same without
            // the Specified flag.
            get { return _TT_3PT_CERT_TEST_PASS ?? default(bool); }
            set { _TT_3PT_CERT_TEST_PASS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_TEST_PASSSpecified
        {
            get { return _TT_3PT_CERT_TEST_PASS != null; }
            // Specified = true on an unset field stores false, which records an explicit false on
            // the wire.
            set { if(value == (_TT_3PT_CERT_TEST_PASS==null)) _TT_3PT_CERT_TEST_PASS = value ? TT_3PT_CERT_TEST_PASS : (bool?)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_TEST_PASS() { return TT_3PT_CERT_TEST_PASSSpecified; }
        private void ResetTT_3PT_CERT_TEST_PASS() { TT_3PT_CERT_TEST_PASSSpecified = false; } 

        /// <summary>
        /// Tag 21, a string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"TT_3PT_CERT_NIST_FILE_NAME", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_NIST_FILE_NAME
        {
            // Reads "" when absent.
            get { return _TT_3PT_CERT_NIST_FILE_NAME ?? ""; }
            set { _TT_3PT_CERT_NIST_FILE_NAME = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_NIST_FILE_NAMESpecified
        {
            get { return _TT_3PT_CERT_NIST_FILE_NAME != null; }
            set { if(value == (_TT_3PT_CERT_NIST_FILE_NAME==null)) _TT_3PT_CERT_NIST_FILE_NAME = value ? TT_3PT_CERT_NIST_FILE_NAME : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_NIST_FILE_NAME() { return TT_3PT_CERT_NIST_FILE_NAMESpecified; }
        private void ResetTT_3PT_CERT_NIST_FILE_NAME() { TT_3PT_CERT_NIST_FILE_NAMESpecified = false; } 

        /// <summary>
        /// Tags 22 to 24 hold three time strings, one per point number, each with its own presence.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"TT_3PT_CERT_SETPOINT_TIME_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_SETPOINT_TIME_1
        {
            // Reads "" when absent. No time format is enforced.
            get { return _TT_3PT_CERT_SETPOINT_TIME_1 ?? ""; }
            set { _TT_3PT_CERT_SETPOINT_TIME_1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_SETPOINT_TIME_1Specified
        {
            get { return _TT_3PT_CERT_SETPOINT_TIME_1 != null; }
            set { if(value == (_TT_3PT_CERT_SETPOINT_TIME_1==null)) _TT_3PT_CERT_SETPOINT_TIME_1 = value ? TT_3PT_CERT_SETPOINT_TIME_1 : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_SETPOINT_TIME_1() { return TT_3PT_CERT_SETPOINT_TIME_1Specified; }
        private void ResetTT_3PT_CERT_SETPOINT_TIME_1() { TT_3PT_CERT_SETPOINT_TIME_1Specified = false; } 

        /// <summary>
        /// Tag 23, a string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"TT_3PT_CERT_SETPOINT_TIME_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_SETPOINT_TIME_2
        {
            get { return _TT_3PT_CERT_SETPOINT_TIME_2 ?? ""; }
            set { _TT_3PT_CERT_SETPOINT_TIME_2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_SETPOINT_TIME_2Specified
        {
            get { return _TT_3PT_CERT_SETPOINT_TIME_2 != null; }
            set { if(value == (_TT_3PT_CERT_SETPOINT_TIME_2==null)) _TT_3PT_CERT_SETPOINT_TIME_2 = value ? TT_3PT_CERT_SETPOINT_TIME_2 : (string)null; }
        }
        private bool ShouldSerializeTT_3PT_CERT_SETPOINT_TIME_2() { return TT_3PT_CERT_SETPOINT_TIME_2Specified; }
        private void ResetTT_3PT_CERT_SETPOINT_TIME_2() { TT_3PT_CERT_SETPOINT_TIME_2Specified = false; } 

        /// <summary>
        /// Tag 24, the highest tag declared. Any higher or unknown tag read from the wire goes to
        /// the extension store instead.
        /// </summary>
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"TT_3PT_CERT_SETPOINT_TIME_3", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TT_3PT_CERT_SETPOINT_TIME_3
        {
            get { return _TT_3PT_CERT_SETPOINT_TIME_3 ?? ""; }
            set { _TT_3PT_CERT_SETPOINT_TIME_3 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TT_3PT_CERT_SETPOINT_TIME_3Specified
        {
            get { return _TT_3PT_CERT_SETPOINT_TIME_3 != null; }
            set { if(value == (_TT_3PT_CERT_SETPOINT_TIME_3==null)) _TT_3PT_CERT_SETPOINT_TIME_3 = value ? TT_3PT_CERT_SETPOINT_TIME_3 : (string)null; }
        }
        /// <summary>
        /// Once this returns false, the final member is omitted from the output.
        /// </summary>
        private bool ShouldSerializeTT_3PT_CERT_SETPOINT_TIME_3() { return TT_3PT_CERT_SETPOINT_TIME_3Specified; }
        /// <summary>
        /// Clears tag 24 back to null through its Specified setter.
        /// </summary>
        private void ResetTT_3PT_CERT_SETPOINT_TIME_3() { TT_3PT_CERT_SETPOINT_TIME_3Specified = false; } 
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls to read or store undeclared
        /// fields. With createIfMissing false it may return null when none were seen. With true it
        /// creates the store on first use, and passing the field by ref keeps the created object on
        /// this instance for later encodes.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
