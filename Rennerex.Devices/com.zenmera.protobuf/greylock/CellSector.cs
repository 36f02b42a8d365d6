/*
 * Defines a protobuf-net message of six optional signed integers, fields 1 to 6, each written with
 * ZigZag encoding. Each field keeps a nullable backing value so that "never set" differs from "set
 * to 0". The public property reads 0 when the field is unset, and the matching Specified flag
 * reports or clears presence. The private ShouldSerialize and Reset methods are found by name by
 * the serializer and let it skip absent fields, while the IExtensible hook keeps unknown wire
 * fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.zenmera.protobuf.greylock {
  [global::System.Serializable, ProtoContract(Name=@"CellSector")]
  public class CellSector : IExtensible
  {
    /// <summary>
    /// Null means the field is absent; all six int fields below follow this pattern.
    /// </summary>
    private int? _mcc;
    private int? _mnc;
    private int? _lac;
    private int? _cid;
    private int? _signal;
    private int? _uarfcn;
    private IExtension extensionObject;

    public CellSector() {}
    
    /// <summary>
    /// ZigZag keeps small negative values short on the wire: -1 is written as 1 and 1 as 2, instead
    /// of the ten-byte varint a negative plain int would take.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"mcc", DataFormat = DataFormat.ZigZag)]
    public int mcc
    {
      // An unset field reads as 0, so callers must check mccSpecified to tell an absent value from
      // a real zero.
      get { return _mcc ?? default(int); }
      set { _mcc = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool mccSpecified
    {
      get { return _mcc != null; }
      set 
      {
        // Acts only when the requested state differs from the current one. Setting true while _mcc
        // is null stores 0 and marks it present. Setting true while _mcc is 5 leaves 5. Setting
        // false clears it to null.
        if (value == (_mcc == null))
          _mcc = value ? this.mcc : (int?)null;
      }
    }
    /// <summary>
    /// The serializer calls this by name to leave the field out when it is absent, and Resetmcc
    /// clears it.
    /// </summary>
    private bool ShouldSerializemcc() { return mccSpecified; }
    private void Resetmcc() { mccSpecified = false; }
    
    [ProtoMember(2, IsRequired = false, Name=@"mnc", DataFormat = DataFormat.ZigZag)]
    public int mnc
    {
      get { return _mnc ?? default(int); }
      set { _mnc = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool mncSpecified
    {
      get { return _mnc != null; }
      set 
      {
        if (value == (_mnc == null))
          _mnc = value ? this.mnc : (int?)null;
      }
    }
    private bool ShouldSerializemnc() { return mncSpecified; }
    private void Resetmnc() { mncSpecified = false; }
    
    [ProtoMember(3, IsRequired = false, Name=@"lac", DataFormat = DataFormat.ZigZag)]
    public int lac
    {
      get { return _lac ?? default(int); }
      set { _lac = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool lacSpecified
    {
      get { return _lac != null; }
      set 
      {
        if (value == (_lac == null))
          _lac = value ? this.lac : (int?)null;
      }
    }
    private bool ShouldSerializelac() { return lacSpecified; }
    private void Resetlac() { lacSpecified = false; }
    
    [ProtoMember(4, IsRequired = false, Name=@"cid", DataFormat = DataFormat.ZigZag)]
    public int cid
    {
      get { return _cid ?? default(int); }
      set { _cid = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool cidSpecified
    {
      get { return _cid != null; }
      set 
      {
        if (value == (_cid == null))
          _cid = value ? this.cid : (int?)null;
      }
    }
    private bool ShouldSerializecid() { return cidSpecified; }
    private void Resetcid() { cidSpecified = false; }
    
    [ProtoMember(5, IsRequired = false, Name=@"signal", DataFormat = DataFormat.ZigZag)]
    public int signal
    {
      get { return _signal ?? default(int); }
      set { _signal = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool signalSpecified
    {
      get { return _signal != null; }
      set 
      {
        if (value == (_signal == null))
          _signal = value ? this.signal : (int?)null;
      }
    }
    private bool ShouldSerializesignal() { return signalSpecified; }
    private void Resetsignal() { signalSpecified = false; }
    
    [ProtoMember(6, IsRequired = false, Name=@"uarfcn", DataFormat = DataFormat.ZigZag)]
    public int uarfcn
    {
      get { return _uarfcn ?? default(int); }
      set { _uarfcn = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool uarfcnSpecified
    {
      get { return _uarfcn != null; }
      set 
      {
        if (value == (_uarfcn == null))
          _uarfcn = value ? this.uarfcn : (int?)null;
      }
    }
    private bool ShouldSerializeuarfcn() { return uarfcnSpecified; }
    private void Resetuarfcn() { uarfcnSpecified = false; }
    
    /// <summary>
    /// Returns the holder for unknown fields, creating it only when createIfMissing is true, so
    /// messages without extras never allocate one.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
