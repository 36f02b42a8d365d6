/*
 * Describes a device as a protobuf-net message with three required fields and three optional
 * strings. The required revisions and hardware_id use plain backing fields and have no Specified
 * or ShouldSerialize members, so they are written on every serialization, with 0 for an unset
 * revision. The optional strings use null to mean absent, return an empty string when read while
 * absent, and are skipped on write unless present.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceInfo")]
  public partial class DeviceInfo : global::ProtoBuf.IExtensible
  {
    public DeviceInfo() {}
    
    /// <summary>
    /// No nullable wrapper, so an unset revision cannot be told apart from an explicit 0.
    /// </summary>
    private int _firmware_rev;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"firmware_rev", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int firmware_rev
    {
      get { return _firmware_rev; }
      set { _firmware_rev = value; }
    }
    private int _hardware_rev;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hardware_rev", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int hardware_rev
    {
      get { return _hardware_rev; }
      set { _hardware_rev = value; }
    }
    private string _hardware_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hardware_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string hardware_id
    {
      // Unlike the optional strings, this getter returns null rather than an empty string when
      // nothing was assigned.
      get { return _hardware_id; }
      set { _hardware_id = value; }
    }
    private string _iccid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iccid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string iccid
    {
      // Reads as empty while absent. Assigning null makes it absent again, while assigning an
      // empty string makes it present and serialized as a zero-length value.
      get { return _iccid ?? ""; }
      set { _iccid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool iccidSpecified
    {
      get { return _iccid != null; }
      // Setting true while absent stores the empty string from the getter, so the field becomes
      // present with zero length; setting false drops any stored text.
      set { if (value == (_iccid == null)) _iccid = value ? iccid : null; }
    }
    private bool ShouldSerializeiccid() { return iccidSpecified; }
    private void Reseticcid() { iccidSpecified = false; }
    
    private string _msisdn;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"msisdn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msisdn
    {
      get { return _msisdn ?? ""; }
      set { _msisdn = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool msisdnSpecified
    {
      get { return _msisdn != null; }
      set { if (value == (_msisdn == null)) _msisdn = value ? msisdn : null; }
    }
    private bool ShouldSerializemsisdn() { return msisdnSpecified; }
    private void Resetmsisdn() { msisdnSpecified = false; }
    
    private string _serial_number;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"serial_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string serial_number
    {
      get { return _serial_number ?? ""; }
      set { _serial_number = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool serial_numberSpecified
    {
      get { return _serial_number != null; }
      set { if (value == (_serial_number == null)) _serial_number = value ? serial_number : null; }
    }
    private bool ShouldSerializeserial_number() { return serial_numberSpecified; }
    private void Resetserial_number() { serial_numberSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
