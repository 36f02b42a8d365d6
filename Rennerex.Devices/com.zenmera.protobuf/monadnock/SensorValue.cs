/*
 * Holds one timed sensor reading as a protobuf-net message with two optional ZigZag-encoded
 * integers: a timestamp under tag 1 and a value under tag 2. Absent fields read as 0 and are
 * skipped on write, and the Specified properties tell an absent field from an explicit zero.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SensorValue")]
  public partial class SensorValue : global::ProtoBuf.IExtensible
  {
    public SensorValue() {}
    
    private int? _timestamp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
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
    
    private int? _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int value
    {
      get { return _value ?? default(int); }
      // Inside this setter, value is the implicit int parameter, not the property of the same
      // name.
      set { _value = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool valueSpecified
    {
      get { return _value != null; }
      // Here value is the bool argument, while this.value reads the property, returning 0 when
      // absent; only the this qualifier tells them apart.
      set { if (value == (_value == null)) _value = value ? this.value : (int?)null; }
    }
    private bool ShouldSerializevalue() { return valueSpecified; }
    private void Resetvalue() { valueSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
