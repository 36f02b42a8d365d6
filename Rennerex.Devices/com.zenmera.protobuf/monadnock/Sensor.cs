/*
 * Defines a protobuf-net Sensor message holding an optional index, an optional signature and a
 * repeated list of SensorValue readings. The optional integers use nullable storage and ZigZag
 * varints, are written only when present, and read as 0 when absent. Fields the class does not
 * declare are kept in the extension object for round trips.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sensor")]
  public partial class Sensor : global::ProtoBuf.IExtensible
  {
    public Sensor() {}
    
    private int? _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int index
    {
      get { return _index ?? default(int); }
      set { _index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool indexSpecified
    {
      get { return _index != null; }
      set { if (value == (_index == null)) _index = value ? this.index : (int?)null; }
    }
    private bool ShouldSerializeindex() { return indexSpecified; }
    private void Resetindex() { indexSpecified = false; }
    
    /// <summary>
    /// Declared before signature but carries tag 3. protobuf-net identifies fields by tag, so
    /// moving members within the class leaves the wire format unchanged, while renumbering a tag
    /// breaks it. The list is getter-only, so decoding appends each reading to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SensorValue> _sensor_value = new global::System.Collections.Generic.List<SensorValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"sensor_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SensorValue> sensor_value
    {
      get { return _sensor_value; }
    }
    
    private int? _signature;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"signature", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int signature
    {
      get { return _signature ?? default(int); }
      set { _signature = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool signatureSpecified
    {
      get { return _signature != null; }
      // Setting true while absent stores 0 and makes the field present; a request that matches the
      // current state changes nothing.
      set { if (value == (_signature == null)) _signature = value ? this.signature : (int?)null; }
    }
    private bool ShouldSerializesignature() { return signatureSpecified; }
    private void Resetsignature() { signatureSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
