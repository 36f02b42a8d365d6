/*
 * Declares protobuf-net contracts for a device report. DeviceMessage carries required DeviceInfo,
 * an optional DeviceStatus, an optional position, optional CellInfo and a repeated list of Sensor
 * entries. CellInfo in turn holds an optional timestamp and a repeated list of CellSector records,
 * each with optional mcc, mnc, lac, cid and signal values. Optional scalars follow one pattern: a
 * nullable backing field, a getter that reports absence as 0 or an empty string, a Specified
 * property for presence, and private ShouldSerialize and Reset methods that protobuf-net binds by
 * name. Repeated members are read-only lists created with their object, so decoding fills them in
 * place.
 */
namespace com.zenmera.protobuf.sugarloaf {
  /// <summary>
  /// Field 1 is required and fields 2 to 5 may each be absent. The list at field 5 may hold any
  /// number of entries, including none.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceMessage")]
  public class DeviceMessage : global::ProtoBuf.IExtensible {
    public DeviceMessage() {}

    private DeviceInfo _device_info;

    /// <summary>
    /// Marked required, so protobuf-net writes it every time instead of applying default-value
    /// skipping.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"device_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DeviceInfo device_info {
      get {
        return _device_info;
      }
      set {
        _device_info = value;
      }
    }

    private DeviceStatus _device_status;

    /// <summary>
    /// Optional nested message. Null means absent, and nothing is written for it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"device_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DeviceStatus device_status {
      get {
        return _device_status;
      }
      set {
        _device_status = value;
      }
    }

    /// <summary>
    /// Null means the message has no position. The getter then returns 0, so an explicit 0 and a
    /// missing value differ only through positionSpecified.
    /// </summary>
    private int? _position;

    /// <summary>
    /// ZigZag keeps negative values short: -5 is written as 9 and 5 as 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int position {
      get {
        return _position ?? default(int);
      }
      set {
        _position = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool positionSpecified {
      get {
        return _position != null;
      }
      set {
        // Changes presence only. True on an absent value stores 0 and makes it written, false on a
        // present value drops it, and a call that matches the current state does nothing.
        if (value == (_position == null))
          _position = value ? this.position : (int?)null;
      }
    }

    /// <summary>
    /// protobuf-net binds this by name. Returning false keeps the field off the wire entirely.
    /// </summary>
    private bool ShouldSerializeposition() {
      return positionSpecified;
    }

    /// <summary>
    /// Clearing presence through the Specified setter sends the getter back to its 0 default.
    /// </summary>
    private void Resetposition() {
      positionSpecified = false;
    }

    private CellInfo _cell_info;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cell_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CellInfo cell_info {
      get {
        return _cell_info;
      }
      set {
        _cell_info = value;
      }
    }

    /// <summary>
    /// Readonly and created with the object, so the reference never changes and is never null.
    /// Decoded entries are appended to it, and callers add to it rather than assign a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Sensor> _sensor = new global::System.Collections.Generic.List<Sensor>();

    /// <summary>
    /// A repeated field written as one entry per element, so an empty list writes nothing at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"sensor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Sensor> sensor {
      get {
        return _sensor;
      }
    }

    /// <summary>
    /// Holder for fields this contract does not declare, created only on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The ref parameter lets the helper create and store the holder the first time createIfMissing
    /// is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Optional status block holding a single optional field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceStatus")]
  public class DeviceStatus : global::ProtoBuf.IExtensible {
    public DeviceStatus() {}

    /// <summary>
    /// ZigZag-encoded signed value. For example, -70 goes out as 139, two bytes, where a plain
    /// varint of a negative int would take ten.
    /// </summary>
    private int? _rssi;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rssi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int rssi {
      get {
        return _rssi ?? default(int);
      }
      set {
        _rssi = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rssiSpecified {
      get {
        return _rssi != null;
      }
      set {
        // Setting true on an absent rssi stores 0, which then counts as present and is written.
        if (value == (_rssi == null))
          _rssi = value ? this.rssi : (int?)null;
      }
    }

    private bool ShouldSerializerssi() {
      return rssiSpecified;
    }

    private void Resetrssi() {
      rssiSpecified = false;
    }

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Identification block in which the first three members are required and iccid and msisdn are
  /// optional strings.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceInfo")]
  public class DeviceInfo : global::ProtoBuf.IExtensible {
    public DeviceInfo() {}

    /// <summary>
    /// A plain int, not nullable, so there is no presence tracking. An unset revision is 0 and is
    /// still written, because the member is required.
    /// </summary>
    private int _firmware_rev;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"firmware_rev", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int firmware_rev {
      get {
        return _firmware_rev;
      }
      set {
        _firmware_rev = value;
      }
    }

    private int _hardware_rev;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hardware_rev", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int hardware_rev {
      get {
        return _hardware_rev;
      }
      set {
        _hardware_rev = value;
      }
    }

    /// <summary>
    /// Required string. Unlike the optional strings below, its getter returns the stored value as
    /// is, including null.
    /// </summary>
    private string _hardware_id;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hardware_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string hardware_id {
      get {
        return _hardware_id;
      }
      set {
        _hardware_id = value;
      }
    }

    /// <summary>
    /// Null marks this optional string as absent.
    /// </summary>
    private string _iccid;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iccid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string iccid {
      get {
        // Absence reads as an empty string, so this getter never returns null. iccidSpecified
        // separates an absent value from an explicit empty one.
        return _iccid ?? "";
      }
      set {
        _iccid = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool iccidSpecified {
      get {
        return _iccid != null;
      }
      set {
        // Setting true on an absent iccid stores the getter's empty-string result, so the field
        // becomes present and is written with no characters.
        if (value == (_iccid == null))
          _iccid = value ? this.iccid : (string)null;
      }
    }

    private bool ShouldSerializeiccid() {
      return iccidSpecified;
    }

    private void Reseticcid() {
      iccidSpecified = false;
    }

    /// <summary>
    /// Same optional-string pattern as iccid, at field 5.
    /// </summary>
    private string _msisdn;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"msisdn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msisdn {
      get {
        return _msisdn ?? "";
      }
      set {
        _msisdn = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool msisdnSpecified {
      get {
        return _msisdn != null;
      }
      set {
        if (value == (_msisdn == null))
          _msisdn = value ? this.msisdn : (string)null;
      }
    }

    private bool ShouldSerializemsisdn() {
      return msisdnSpecified;
    }

    private void Resetmsisdn() {
      msisdnSpecified = false;
    }

    /// <summary>
    /// Unknown-field holder, as in the other contracts here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Cell snapshot holding an optional timestamp and zero or more sectors.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CellInfo")]
  public class CellInfo : global::ProtoBuf.IExtensible {
    public CellInfo() {}

    /// <summary>
    /// Signed and ZigZag-encoded here, so it has the range of int, and absence reads as 0.
    /// </summary>
    private int? _timestamp;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int timestamp {
      get {
        return _timestamp ?? default(int);
      }
      set {
        _timestamp = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timestampSpecified {
      get {
        return _timestamp != null;
      }
      set {
        if (value == (_timestamp == null))
          _timestamp = value ? this.timestamp : (int?)null;
      }
    }

    private bool ShouldSerializetimestamp() {
      return timestampSpecified;
    }

    private void Resettimestamp() {
      timestampSpecified = false;
    }

    /// <summary>
    /// Readonly list filled in place on decode, with entries kept in the order they appear on the
    /// wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CellSector> _cell_sector = new global::System.Collections.Generic.List<CellSector>();

    [global::ProtoBuf.ProtoMember(2, Name=@"cell_sector", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CellSector> cell_sector {
      get {
        return _cell_sector;
      }
    }

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One cell record. All five members are optional signed ints with the same presence pattern, so
  /// a sector can carry any subset of them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CellSector")]
  public class CellSector : global::ProtoBuf.IExtensible {
    public CellSector() {}

    /// <summary>
    /// Null means the value is absent, and mcc then reads 0.
    /// </summary>
    private int? _mcc;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mcc", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int mcc {
      get {
        return _mcc ?? default(int);
      }
      set {
        _mcc = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool mccSpecified {
      get {
        return _mcc != null;
      }
      set {
        if (value == (_mcc == null))
          _mcc = value ? this.mcc : (int?)null;
      }
    }

    private bool ShouldSerializemcc() {
      return mccSpecified;
    }

    private void Resetmcc() {
      mccSpecified = false;
    }

    private int? _mnc;

    /// <summary>
    /// ZigZag doubles non-negative values before varint encoding. For example, 300 encodes as 600,
    /// which is still two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mnc", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int mnc {
      get {
        return _mnc ?? default(int);
      }
      set {
        _mnc = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool mncSpecified {
      get {
        return _mnc != null;
      }
      set {
        if (value == (_mnc == null))
          _mnc = value ? this.mnc : (int?)null;
      }
    }

    private bool ShouldSerializemnc() {
      return mncSpecified;
    }

    private void Resetmnc() {
      mncSpecified = false;
    }

    private int? _lac;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lac", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int lac {
      get {
        return _lac ?? default(int);
      }
      set {
        _lac = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lacSpecified {
      get {
        return _lac != null;
      }
      set {
        if (value == (_lac == null))
          _lac = value ? this.lac : (int?)null;
      }
    }

    private bool ShouldSerializelac() {
      return lacSpecified;
    }

    private void Resetlac() {
      lacSpecified = false;
    }

    /// <summary>
    /// An absent cid and an explicit 0 both read as 0, and cidSpecified is the only way to tell
    /// them apart.
    /// </summary>
    private int? _cid;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int cid {
      get {
        return _cid ?? default(int);
      }
      set {
        _cid = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cidSpecified {
      get {
        return _cid != null;
      }
      set {
        if (value == (_cid == null))
          _cid = value ? this.cid : (int?)null;
      }
    }

    private bool ShouldSerializecid() {
      return cidSpecified;
    }

    private void Resetcid() {
      cidSpecified = false;
    }

    /// <summary>
    /// A signed field, so negative values fit. For example, -95 ZigZag-encodes as 189, two bytes.
    /// </summary>
    private int? _signal;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"signal", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int signal {
      get {
        return _signal ?? default(int);
      }
      set {
        _signal = value;
      }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool signalSpecified {
      get {
        return _signal != null;
      }
      set {
        // As with the other Specified setters, true on an absent signal stores 0 and false on a
        // present one clears it.
        if (value == (_signal == null))
          _signal = value ? this.signal : (int?)null;
      }
    }

    /// <summary>
    /// protobuf-net skips this field on write when this method returns false.
    /// </summary>
    private bool ShouldSerializesignal() {
      return signalSpecified;
    }

    private void Resetsignal() {
      signalSpecified = false;
    }

    /// <summary>
    /// Holder for undeclared fields, kept per instance and created on first request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
