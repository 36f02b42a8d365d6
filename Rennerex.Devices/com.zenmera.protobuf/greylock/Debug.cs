/*
 * Defines a protobuf-net message holding an unsigned timestamp, a level from the nested enum, a
 * signed code and a text, all of them optional. Each field has a nullable backing value, a getter
 * that falls back to a default, a Specified flag and name-matched ShouldSerialize and Reset
 * methods, so absent fields are not written and stay distinct from default values.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.zenmera.protobuf.greylock {
  [global::System.Serializable, ProtoContract(Name=@"Debug")]
  public class Debug : IExtensible
  {
    private uint? _timestamp;
    private Debug.DebugLevel? _debug_level;
    private int? _message_code;
    private string _message;
    private IExtension extensionObject;

    public Debug() {}
    
    /// <summary>
    /// TwosComplement writes the uint as a plain varint, and ZigZag is not used because the value
    /// cannot be negative.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"timestamp", DataFormat = DataFormat.TwosComplement)]
    public uint timestamp
    {
      get { return _timestamp ?? default(uint); }
      set { _timestamp = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool timestampSpecified
    {
      get { return _timestamp != null; }
      set 
      {
        if (value == (_timestamp == null))
          _timestamp = value ? this.timestamp : (uint?)null;
      }
    }
    private bool ShouldSerializetimestamp() { return timestampSpecified; }
    private void Resettimestamp() { timestampSpecified = false; }
    
    [ProtoMember(2, IsRequired = false, Name=@"debug_level", DataFormat = DataFormat.TwosComplement)]
    public Debug.DebugLevel debug_level
    {
      // The enum has no zero member, so an unset level reads as TRACE, not 0. A TRACE result may
      // therefore mean absent, and debug_levelSpecified tells the two apart.
      get { return _debug_level ?? Debug.DebugLevel.TRACE; }
      set { _debug_level = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool debug_levelSpecified
    {
      get { return _debug_level != null; }
      set 
      {
        // Setting true on an absent level stores TRACE and marks it present, while setting false
        // makes it absent again.
        if (value == (_debug_level == null))
          _debug_level = value ? this.debug_level : (Debug.DebugLevel?)null;
      }
    }
    private bool ShouldSerializedebug_level() { return debug_levelSpecified; }
    private void Resetdebug_level() { debug_levelSpecified = false; }
    
    [ProtoMember(3, IsRequired = false, Name=@"message_code", DataFormat = DataFormat.ZigZag)]
    public int message_code
    {
      get { return _message_code ?? default(int); }
      set { _message_code = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool message_codeSpecified
    {
      get { return _message_code != null; }
      set 
      {
        if (value == (_message_code == null))
          _message_code = value ? this.message_code : (int?)null;
      }
    }
    private bool ShouldSerializemessage_code() { return message_codeSpecified; }
    private void Resetmessage_code() { message_codeSpecified = false; }
    
    [ProtoMember(4, IsRequired = false, Name=@"message", DataFormat = DataFormat.Default)]
    public string message
    {
      // An unset message reads as an empty string, and assigning null through the setter makes the
      // field absent again.
      get { return _message ?? ""; }
      set { _message = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [Browsable(false)]
    public bool messageSpecified
    {
      get { return _message != null; }
      set 
      {
        // Setting true on an absent message stores "" so that an empty string is written, while
        // setting false drops the text.
        if (value == (_message == null))
          _message = value ? this.message : (string)null;
      }
    }
    private bool ShouldSerializemessage() { return messageSpecified; }
    private void Resetmessage() { messageSpecified = false; }
    
    /// <summary>
    /// The enum values 1 to 4 are the wire numbers given in each ProtoEnum.
    /// </summary>
    [ProtoContract(Name=@"DebugLevel")]
    public enum DebugLevel
    {
            
      [ProtoEnum(Name=@"TRACE", Value=1)]
      TRACE = 1,
            
      [ProtoEnum(Name=@"INFO", Value=2)]
      INFO = 2,
            
      [ProtoEnum(Name=@"ERROR", Value=3)]
      ERROR = 3,

      [ProtoEnum(Name=@"FATAL", Value=4)]
      FATAL = 4
    }
  
    /// <summary>
    /// Keeps unknown fields from incoming data so that they are written back out on
    /// reserialization.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
