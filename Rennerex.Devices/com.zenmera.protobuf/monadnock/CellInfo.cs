/*
 * Defines two protobuf-net message contracts: CellInfo carries an optional timestamp and a
 * repeated list of CellSector entries, and each CellSector carries five optional signed integers.
 * Each optional scalar keeps a nullable backing field whose null state means absent. The Specified
 * property reports and toggles that state, and the ShouldSerialize and Reset methods let
 * protobuf-net skip absent fields on write and clear them on reset. Fields read from the wire that
 * neither class declares are kept in a lazily created extension object, so they survive a
 * read-then-write round trip.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CellInfo")]
  public partial class CellInfo : global::ProtoBuf.IExtensible
  {
    public CellInfo() {}
    
    /// <summary>
    /// Null means the field was never set or was not on the wire. The public getter hides this by
    /// returning 0, so read timestampSpecified to tell an absent value from an explicit 0.
    /// </summary>
    private int? _timestamp;
    /// <summary>
    /// ZigZag maps signed values to small unsigned varints: -1 is written as 1, 1 as 2 and -3 as 5,
    /// so negative values stay short instead of costing ten bytes.
    /// </summary>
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
      // Acts only when the requested state differs from the current one. Setting true on an absent
      // field stores the getter's fallback 0, making it present; setting false discards the value;
      // setting true on a present field leaves it unchanged.
      set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds this by naming convention before writing tag 1, so an absent timestamp
    /// produces no bytes.
    /// </summary>
    private bool ShouldSerializetimestamp() { return timestampSpecified; }
    private void Resettimestamp() { timestampSpecified = false; }
    
    /// <summary>
    /// Readonly and getter-only, so deserialization appends decoded sectors to this same list. An
    /// empty list writes nothing, and each element is written as its own length-delimited tag 2
    /// entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CellSector> _cell_sector = new global::System.Collections.Generic.List<CellSector>();
    [global::ProtoBuf.ProtoMember(2, Name=@"cell_sector", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CellSector> cell_sector
    {
      get { return _cell_sector; }
    }
  
    /// <summary>
    /// Starts null. GetExtensionObject creates it only when createIfMissing is true, which
    /// protobuf-net asks for when it meets a field number this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CellSector")]
  public partial class CellSector : global::ProtoBuf.IExtensible
  {
    public CellSector() {}
    
    /// <summary>
    /// All five CellSector fields follow one pattern: a nullable backing store, ZigZag encoding
    /// under tags 1 to 5, and the value 0 when read while absent.
    /// </summary>
    private int? _mcc;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mcc", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int mcc
    {
      get { return _mcc ?? default(int); }
      // Any assignment, including 0, makes mcc present, so it will be serialized; only
      // mccSpecified = false or Resetmcc makes it absent again.
      set { _mcc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool mccSpecified
    {
      get { return _mcc != null; }
      set { if (value == (_mcc == null)) _mcc = value ? this.mcc : (int?)null; }
    }
    private bool ShouldSerializemcc() { return mccSpecified; }
    private void Resetmcc() { mccSpecified = false; }
    
    private int? _mnc;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mnc", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int mnc
    {
      get { return _mnc ?? default(int); }
      set { _mnc = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool mncSpecified
    {
      get { return _mnc != null; }
      set { if (value == (_mnc == null)) _mnc = value ? this.mnc : (int?)null; }
    }
    private bool ShouldSerializemnc() { return mncSpecified; }
    private void Resetmnc() { mncSpecified = false; }
    
    private int? _lac;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lac", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int lac
    {
      get { return _lac ?? default(int); }
      set { _lac = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lacSpecified
    {
      get { return _lac != null; }
      set { if (value == (_lac == null)) _lac = value ? this.lac : (int?)null; }
    }
    private bool ShouldSerializelac() { return lacSpecified; }
    private void Resetlac() { lacSpecified = false; }
    
    private int? _cid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int cid
    {
      get { return _cid ?? default(int); }
      set { _cid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cidSpecified
    {
      get { return _cid != null; }
      set { if (value == (_cid == null)) _cid = value ? this.cid : (int?)null; }
    }
    private bool ShouldSerializecid() { return cidSpecified; }
    private void Resetcid() { cidSpecified = false; }
    
    private int? _signal;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"signal", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int signal
    {
      get { return _signal ?? default(int); }
      set { _signal = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool signalSpecified
    {
      get { return _signal != null; }
      set { if (value == (_signal == null)) _signal = value ? this.signal : (int?)null; }
    }
    private bool ShouldSerializesignal() { return signalSpecified; }
    private void Resetsignal() { signalSpecified = false; }
  
    /// <summary>
    /// Each sector has its own store, so unknown fields inside a sector stay with that sector
    /// rather than with the enclosing CellInfo.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
