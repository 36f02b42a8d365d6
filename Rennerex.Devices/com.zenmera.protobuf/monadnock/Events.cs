/*
 * Wraps a repeated list of event codes in a protobuf-net message with no other fields. Each entry
 * is an EVENT_TYPE enum written under tag 1 as a plain varint.
 */
namespace com.zenmera.protobuf.monadnock
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Events")]
  public partial class Events : global::ProtoBuf.IExtensible
  {
    public Events() {}
    
    /// <summary>
    /// Getter-only list; decoding appends to it. Without IsPacked, each event is written with its
    /// own tag, so three events take three tag-value pairs.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EVENT_TYPE> _current_events = new global::System.Collections.Generic.List<EVENT_TYPE>();
    [global::ProtoBuf.ProtoMember(1, Name=@"current_events", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<EVENT_TYPE> current_events
    {
      get { return _current_events; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      [global::ProtoBuf.ProtoContract(Name=@"EVENT_TYPE")]
      public enum EVENT_TYPE
      {
            
        /// <summary>
        /// Value 0 is the enum's default, so a zero on the wire reads as EVENT_UNKNOWN.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EVENT_UNKNOWN", Value=0)]
        EVENT_UNKNOWN = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EVENT_TEMP", Value=1)]
        EVENT_TEMP = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EVENT_BATTERY", Value=2)]
        EVENT_BATTERY = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EVENT_LIGHT", Value=3)]
        EVENT_LIGHT = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EVENT_MOTION", Value=4)]
        EVENT_MOTION = 4
      }
  
  }
  
}
