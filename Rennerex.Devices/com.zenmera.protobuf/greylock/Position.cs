/*
 * Carries one GNSS position fix as a protobuf-net message with fifteen optional fields that all
 * follow one pattern. Each has a nullable backing field, a getter that falls back to zero (or to
 * GNSS_NO_DATA_RETURNED for result_code), a setter that marks the field present, and an XSpecified
 * flag that ShouldSerializeX and ResetX read or clear. A field goes on the wire only when its flag
 * is true, so a fix without coordinates can omit latitude and longitude rather than sending 0,0.
 * Coordinates use fixed four-byte floats, result_code and timestamp use plain varints, and the
 * other eleven integers use ZigZag varints.
 */
using System;
using ProtoBuf;
namespace com.zenmera.protobuf.greylock
{
    [Serializable, ProtoContract(Name=@"Position")]
    public class Position : IExtensible
    {
        /// <summary>
        /// The ProtoEnum attributes fix the wire numbers 0 to 7. GNSS_NO_DATA_RETURNED, being 0, is
        /// also what result_code reports when it was never set.
        /// </summary>
        [ProtoContract(Name=@"ResultCode")]
        public enum ResultCode
        {
            [ProtoEnum(Name=@"GNSS_NO_DATA_RETURNED", Value=0)]
            GNSS_NO_DATA_RETURNED = 0,
            [ProtoEnum(Name=@"GNSS_DATA_INVALID", Value=1)]
            GNSS_DATA_INVALID = 1,
            [ProtoEnum(Name=@"GNSS_JAMMED", Value=2)]
            GNSS_JAMMED = 2,
            [ProtoEnum(Name=@"GNSS_4SV_KF", Value=3)]
            GNSS_4SV_KF = 3,
            [ProtoEnum(Name=@"GNSS_3D_LS", Value=4)]
            GNSS_3D_LS = 4,
            [ProtoEnum(Name=@"GNSS_3SV_KF", Value=5)]
            GNSS_3SV_KF = 5,
            [ProtoEnum(Name=@"GNSS_2D_LS", Value=6)]
            GNSS_2D_LS = 6,
            [ProtoEnum(Name=@"GNSS_DR", Value=7)]
            GNSS_DR = 7
        }

        /// <summary>
        /// Null means no result code was received. The getter hides this, so only
        /// result_codeSpecified tells an explicit GNSS_NO_DATA_RETURNED from a missing one.
        /// </summary>
        private ResultCode? _result_code;
        [ProtoMember(1, IsRequired = false, Name=@"result_code", DataFormat = DataFormat.TwosComplement)]
        public ResultCode result_code
        {
            get { return _result_code ?? ResultCode.GNSS_NO_DATA_RETURNED; }
            set { _result_code = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool result_codeSpecified
        {
            get { return _result_code != null; }
            // For example, on a new instance, setting this true stores GNSS_NO_DATA_RETURNED;
            // setting it true again does nothing; setting it false then clears it back to null.
            set { if (value == (_result_code==null)) _result_code = value ? this.result_code : (ResultCode?)null; }
        }
        private bool ShouldSerializeresult_code() { return result_codeSpecified; }
        private void Resetresult_code() { result_codeSpecified = false; }

        private uint? _timestamp;
        /// <summary>
        /// TwosComplement is a plain varint here: uint values up to 127 take one byte, and the full
        /// 32-bit range needs up to five.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"timestamp", DataFormat = DataFormat.TwosComplement)]
        public uint timestamp
        {
            get { return _timestamp ?? default(uint); }
            set { _timestamp = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool timestampSpecified
        {
            get { return _timestamp != null; }
            set { if (value == (_timestamp==null)) _timestamp = value ? this.timestamp : (uint?)null; }
        }
        private bool ShouldSerializetimestamp() { return timestampSpecified; }
        private void Resettimestamp() { timestampSpecified = false; }

        private float? _latitude;
        /// <summary>
        /// FixedSize floats occupy four bytes whatever their value, so 0.0f and 51.5f cost the same
        /// on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"latitude", DataFormat = DataFormat.FixedSize)]
        public float latitude
        {
            // An unset value reads as 0.0. Check latitudeSpecified rather than comparing with
            // zero, or a missing coordinate looks like one on the equator.
            get { return _latitude ?? default(float); }
            set { _latitude = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool latitudeSpecified
        {
            get { return _latitude != null; }
            set { if (value == (_latitude==null)) _latitude = value ? this.latitude : (float?)null; }
        }
        private bool ShouldSerializelatitude() { return latitudeSpecified; }
        private void Resetlatitude() { latitudeSpecified = false; }

        private float? _longitude;
        /// <summary>
        /// This is encoded exactly like latitude but tracked separately, so one coordinate can be
        /// present without the other.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"longitude", DataFormat = DataFormat.FixedSize)]
        public float longitude
        {
            get { return _longitude ?? default(float); }
            set { _longitude = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool longitudeSpecified
        {
            get { return _longitude != null; }
            set { if (value == (_longitude==null)) _longitude = value ? this.longitude : (float?)null; }
        }
        private bool ShouldSerializelongitude() { return longitudeSpecified; }
        private void Resetlongitude() { longitudeSpecified = false; }

        private int? _hdop;
        /// <summary>
        /// ZigZag maps n to 2n when n is zero or positive and to -2n-1 when n is negative, so small
        /// values of either sign stay short: 3 becomes 6 and -3 becomes 5.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"hdop", DataFormat = DataFormat.ZigZag)]
        public int hdop
        {
            get { return _hdop ?? default(int); }
            set { _hdop = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool hdopSpecified
        {
            get { return _hdop != null; }
            set { if (value == (_hdop==null)) _hdop = value ? this.hdop : (int?)null; }
        }
        private bool ShouldSerializehdop() { return hdopSpecified; }
        private void Resethdop() { hdopSpecified = false; }

        private int? _satellite_count;
        /// <summary>
        /// An explicit 0 is serialized and an unset count is not, although both read back as 0
        /// through this getter.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name=@"satellite_count", DataFormat = DataFormat.ZigZag)]
        public int satellite_count
        {
            get { return _satellite_count ?? default(int); }
            set { _satellite_count = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool satellite_countSpecified
        {
            get { return _satellite_count != null; }
            set { if (value == (_satellite_count==null)) _satellite_count = value ? this.satellite_count : (int?)null; }
        }
        private bool ShouldSerializesatellite_count() { return satellite_countSpecified; }
        private void Resetsatellite_count() { satellite_countSpecified = false; }

        private int? _speed;
        /// <summary>
        /// Stored as a whole int with no scaling in this class; ZigZag suits it if negative values
        /// are sent.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"speed", DataFormat = DataFormat.ZigZag)]
        public int speed
        {
            get { return _speed ?? default(int); }
            set { _speed = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool speedSpecified
        {
            get { return _speed != null; }
            set { if (value == (_speed==null)) _speed = value ? this.speed : (int?)null; }
        }
        private bool ShouldSerializespeed() { return speedSpecified; }
        private void Resetspeed() { speedSpecified = false; }

        private int? _heading;
        /// <summary>
        /// Like every optional field here, assigning a value, even 0, is what makes
        /// headingSpecified true.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name=@"heading", DataFormat = DataFormat.ZigZag)]
        public int heading
        {
            get { return _heading ?? default(int); }
            set { _heading = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool headingSpecified
        {
            get { return _heading != null; }
            set { if (value == (_heading==null)) _heading = value ? this.heading : (int?)null; }
        }
        private bool ShouldSerializeheading() { return headingSpecified; }
        private void Resetheading() { headingSpecified = false; }

        private int? _altitude;
        /// <summary>
        /// Negative altitudes show the ZigZag benefit: -20 encodes as 39, a single byte, where a
        /// two's-complement varint would take ten.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name=@"altitude", DataFormat = DataFormat.ZigZag)]
        public int altitude
        {
            get { return _altitude ?? default(int); }
            set { _altitude = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool altitudeSpecified
        {
            get { return _altitude != null; }
            set { if (value == (_altitude==null)) _altitude = value ? this.altitude : (int?)null; }
        }
        private bool ShouldSerializealtitude() { return altitudeSpecified; }
        private void Resetaltitude() { altitudeSpecified = false; }

        private int? _vdop;
        /// <summary>
        /// Fields 10 to 13 repeat the pattern with consecutive tag numbers. Changing a tag breaks
        /// decoding of messages written with the old number.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name=@"vdop", DataFormat = DataFormat.ZigZag)]
        public int vdop
        {
            get { return _vdop ?? default(int); }
            set { _vdop = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool vdopSpecified
        {
            get { return _vdop != null; }
            set { if (value == (_vdop==null)) _vdop = value ? this.vdop : (int?)null; }
        }
        private bool ShouldSerializevdop() { return vdopSpecified; }
        private void Resetvdop() { vdopSpecified = false; }

        private int? _pdop;
        [ProtoMember(11, IsRequired = false, Name=@"pdop", DataFormat = DataFormat.ZigZag)]
        public int pdop
        {
            get { return _pdop ?? default(int); }
            set { _pdop = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool pdopSpecified
        {
            get { return _pdop != null; }
            set { if (value == (_pdop==null)) _pdop = value ? this.pdop : (int?)null; }
        }
        private bool ShouldSerializepdop() { return pdopSpecified; }
        private void Resetpdop() { pdopSpecified = false; }

        private int? _gdop;
        [ProtoMember(12, IsRequired = false, Name=@"gdop", DataFormat = DataFormat.ZigZag)]
        public int gdop
        {
            get { return _gdop ?? default(int); }
            set { _gdop = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool gdopSpecified
        {
            get { return _gdop != null; }
            set { if (value == (_gdop==null)) _gdop = value ? this.gdop : (int?)null; }
        }
        private bool ShouldSerializegdop() { return gdopSpecified; }
        private void Resetgdop() { gdopSpecified = false; }

        private int? _tdop;
        [ProtoMember(13, IsRequired = false, Name=@"tdop", DataFormat = DataFormat.ZigZag)]
        public int tdop
        {
            get { return _tdop ?? default(int); }
            set { _tdop = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool tdopSpecified
        {
            get { return _tdop != null; }
            set { if (value == (_tdop==null)) _tdop = value ? this.tdop : (int?)null; }
        }
        private bool ShouldSerializetdop() { return tdopSpecified; }
        private void Resettdop() { tdopSpecified = false; }

        private int? _ehpe;
        /// <summary>
        /// Tags 14 and 15 still fit a one-byte field key, because (15 &lt;&lt; 3) | 0 is 120, below
        /// 128. A tag of 16 or more would need a two-byte key.
        /// </summary>
        [ProtoMember(14, IsRequired = false, Name=@"ehpe", DataFormat = DataFormat.ZigZag)]
        public int ehpe
        {
            get { return _ehpe ?? default(int); }
            set { _ehpe = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool ehpeSpecified
        {
            get { return _ehpe != null; }
            set { if (value == (_ehpe==null)) _ehpe = value ? this.ehpe : (int?)null; }
        }
        private bool ShouldSerializeehpe() { return ehpeSpecified; }
        private void Resetehpe() { ehpeSpecified = false; }

        private int? _evpe;
        [ProtoMember(15, IsRequired = false, Name=@"evpe", DataFormat = DataFormat.ZigZag)]
        public int evpe
        {
            get { return _evpe ?? default(int); }
            set { _evpe = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool evpeSpecified
        {
            get { return _evpe != null; }
            // Setting false on a set evpe nulls it, so ShouldSerializeevpe returns false and the
            // field is dropped from the next write.
            set { if (value == (_evpe==null)) _evpe = value ? this.evpe : (int?)null; }
        }
        private bool ShouldSerializeevpe() { return evpeSpecified; }
        private void Resetevpe() { evpeSpecified = false; }
        /// <summary>
        /// Preserves fields with undeclared numbers. It is created lazily, and only when
        /// GetExtensionObject is asked with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so this is reachable only through an IExtensible reference,
        /// which protobuf-net uses when reading or writing extension data.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
