/*
 * Describes one location fix as a protobuf-net message of ten optional fields, plus the two enums
 * it uses for outcome and method. Each field keeps a nullable backing store in which null means
 * absent. The public getter then returns a fallback, and the Specified and ShouldSerialize members
 * let protobuf-net write only present fields. Integers use ZigZag varints, the enums use plain
 * varints and the two coordinates use four-byte fixed floats, while unrecognized fields go into a
 * lazily created extension object.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Position")]
  public partial class Position : global::ProtoBuf.IExtensible
  {
    public Position() {}
    
    /// <summary>
    /// An absent result code reads as SUCCESS, the same as an explicit SUCCESS, so a caller that
    /// must know whether a result was reported needs result_codeSpecified.
    /// </summary>
    private Position.ResultCode? _result_code;
    /// <summary>
    /// TwosComplement writes the enum as a plain varint; each of the defined codes 0 to 4 takes one
    /// byte after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Position.ResultCode result_code
    {
      get { return _result_code ?? Position.ResultCode.SUCCESS; }
      set { _result_code = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool result_codeSpecified
    {
      get { return _result_code != null; }
      // Setting true while absent stores SUCCESS, the getter's fallback. Setting false clears it,
      // and asking for the state it already has does nothing.
      set { if (value == (_result_code == null)) _result_code = value ? this.result_code : (Position.ResultCode?)null; }
    }
    private bool ShouldSerializeresult_code() { return result_codeSpecified; }
    /// <summary>
    /// Resetting makes the field absent rather than storing SUCCESS, so a reset position no longer
    /// writes tag 1.
    /// </summary>
    private void Resetresult_code() { result_codeSpecified = false; }
    
    private int? _timestamp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int timestamp
    {
      get { return _timestamp ?? default(int); }
      set { _timestamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timestampSpecified
    {
      get { return _timestamp != null; }
      set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; }
    }
    private bool ShouldSerializetimestamp() { return timestampSpecified; }
    private void Resettimestamp() { timestampSpecified = false; }
    
    private Position.Method? _method;
    /// <summary>
    /// ProtoMemberAttribute is the full name of the ProtoMember attribute used on the other fields,
    /// so tag 3 is handled the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"method", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Position.Method method
    {
      // An absent method reads as UNKNOWN, which is also the enum's value 0.
      get { return _method ?? Position.Method.UNKNOWN; }
      set { _method = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool methodSpecified
    {
      get { return _method != null; }
      set { if (value == (_method == null)) _method = value ? this.method : (Position.Method?)null; }
    }
    private bool ShouldSerializemethod() { return methodSpecified; }
    private void Resetmethod() { methodSpecified = false; }
    
    private float? _latitude;
    /// <summary>
    /// FixedSize writes the float as four raw bytes whatever its value, so 0.0 and any other
    /// coordinate take the same space.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"latitude", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float latitude
    {
      // An absent coordinate reads as 0.0, which is also a valid coordinate; check
      // latitudeSpecified before using it.
      get { return _latitude ?? default(float); }
      set { _latitude = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool latitudeSpecified
    {
      get { return _latitude != null; }
      // Setting true while absent stores 0.0 as a present coordinate that will be serialized.
      set { if (value == (_latitude == null)) _latitude = value ? this.latitude : (float?)null; }
    }
    private bool ShouldSerializelatitude() { return latitudeSpecified; }
    private void Resetlatitude() { latitudeSpecified = false; }
    
    private float? _longitude;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"longitude", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float longitude
    {
      get { return _longitude ?? default(float); }
      set { _longitude = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool longitudeSpecified
    {
      get { return _longitude != null; }
      set { if (value == (_longitude == null)) _longitude = value ? this.longitude : (float?)null; }
    }
    private bool ShouldSerializelongitude() { return longitudeSpecified; }
    private void Resetlongitude() { longitudeSpecified = false; }
    
    private int? _hdop;
    /// <summary>
    /// ZigZag keeps small values short: 5 is written as the single byte 10, and -5 as 9.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hdop", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int hdop
    {
      get { return _hdop ?? default(int); }
      set { _hdop = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool hdopSpecified
    {
      get { return _hdop != null; }
      set { if (value == (_hdop == null)) _hdop = value ? this.hdop : (int?)null; }
    }
    private bool ShouldSerializehdop() { return hdopSpecified; }
    private void Resethdop() { hdopSpecified = false; }
    
    private int? _satellite_count;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"satellite_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int satellite_count
    {
      // Like the other integers here, this reads 0 while absent, so a zero satellite_count may
      // mean the field was not reported.
      get { return _satellite_count ?? default(int); }
      set { _satellite_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool satellite_countSpecified
    {
      get { return _satellite_count != null; }
      set { if (value == (_satellite_count == null)) _satellite_count = value ? this.satellite_count : (int?)null; }
    }
    private bool ShouldSerializesatellite_count() { return satellite_countSpecified; }
    private void Resetsatellite_count() { satellite_countSpecified = false; }
    
    private int? _speed;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int speed
    {
      get { return _speed ?? default(int); }
      set { _speed = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool speedSpecified
    {
      get { return _speed != null; }
      set { if (value == (_speed == null)) _speed = value ? this.speed : (int?)null; }
    }
    private bool ShouldSerializespeed() { return speedSpecified; }
    private void Resetspeed() { speedSpecified = false; }
    
    private int? _heading;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"heading", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int heading
    {
      get { return _heading ?? default(int); }
      set { _heading = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool headingSpecified
    {
      get { return _heading != null; }
      set { if (value == (_heading == null)) _heading = value ? this.heading : (int?)null; }
    }
    private bool ShouldSerializeheading() { return headingSpecified; }
    private void Resetheading() { headingSpecified = false; }
    
    private int? _altitude;
    /// <summary>
    /// With ZigZag, a negative value costs no more than a positive one of the same size: -100
    /// becomes 199 and 100 becomes 200, both two-byte varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"altitude", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int altitude
    {
      get { return _altitude ?? default(int); }
      set { _altitude = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool altitudeSpecified
    {
      get { return _altitude != null; }
      set { if (value == (_altitude == null)) _altitude = value ? this.altitude : (int?)null; }
    }
    private bool ShouldSerializealtitude() { return altitudeSpecified; }
    private void Resetaltitude() { altitudeSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      /// <summary>
      /// Decoding maps these wire values to names; SUCCESS, value 0, is also what the result_code
      /// getter returns when the field is absent.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"ResultCode")]
      public enum ResultCode
      {
            
        [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
        SUCCESS = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"NO_DATA_RETURNED", Value=1)]
        NO_DATA_RETURNED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GPS_UNRESPONSIVE", Value=2)]
        GPS_UNRESPONSIVE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GPS_DATA_TOO_OLD", Value=3)]
        GPS_DATA_TOO_OLD = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GPS_DATA_TOO_NEW", Value=4)]
        GPS_DATA_TOO_NEW = 4
      }
  
      /// <summary>
      /// UNKNOWN at 0 doubles as the fallback for an absent method field.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"Method")]
      public enum Method
      {
            
        [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN", Value=0)]
        UNKNOWN = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GPS", Value=1)]
        GPS = 1
      }
  
  }
  
}
