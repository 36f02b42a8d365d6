/*
 * Defines a protobuf message with four optional fields (timestamp, level, numeric code, text) and
 * an extension store. Each field keeps a nullable backing value, so "never set" stays distinct
 * from "set to the default". The public property reads a fallback when the field is unset. The
 * matching Specified flag reports and toggles presence. The ShouldSerialize and Reset hooks let
 * protobuf-net skip absent fields and clear them.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.zenmera.protobuf.monadnock
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Debug")]
    public class Debug : global::ProtoBuf.IExtensible
    {
        public Debug() {}
        
        private int? _timestamp;
        /// <summary>
        /// ZigZag encoding keeps small negative values short on the wire, e.g. -1 encodes as 1
        /// instead of a ten-byte varint.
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
          // The setter only acts when the requested presence differs from the current one. Setting
          // true on an unset field stores 0 explicitly, setting false clears it to null, and
          // setting true again leaves an existing value alone.
          set { if (value == (_timestamp == null)) _timestamp = value ? this.timestamp : (int?)null; }
        }
        private bool ShouldSerializetimestamp() => timestampSpecified;
        private void Resettimestamp() => timestampSpecified = false;

        private global::com.zenmera.protobuf.monadnock.Debug.DebugLevel? _debug_level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"debug_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::com.zenmera.protobuf.monadnock.Debug.DebugLevel debug_level
        {
          // An unset level reads as TRACE, the lowest member, because 0 has no member in the enum.
          get { return _debug_level ?? global::com.zenmera.protobuf.monadnock.Debug.DebugLevel.TRACE; }
          set { _debug_level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool debug_levelSpecified
        {
          get { return _debug_level != null; }
          // Marking an unset level as specified stores TRACE, the getter's fallback.
          set { if (value == (_debug_level == null)) _debug_level = value ? this.debug_level : (global::com.zenmera.protobuf.monadnock.Debug.DebugLevel?)null; }
        }
        private bool ShouldSerializedebug_level() => debug_levelSpecified;
        private void Resetdebug_level() => debug_levelSpecified = false;

        private int? _message_code;
        /// <summary>
        /// Also ZigZag, so negative codes stay compact.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message_code", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int message_code
        {
          get { return _message_code ?? default(int); }
          set { _message_code = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool message_codeSpecified
        {
          get { return _message_code != null; }
          set { if (value == (_message_code == null)) _message_code = value ? this.message_code : (int?)null; }
        }
        private bool ShouldSerializemessage_code() => message_codeSpecified;
        private void Resetmessage_code() => message_codeSpecified = false;

        private string _message;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
          // A null backing value reads as an empty string. Assigning null makes the field unset
          // again, so messageSpecified turns false.
          get { return _message ?? ""; }
          set { _message = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool messageSpecified
        {
          get { return _message != null; }
          // Marking an unset message as specified stores an empty string.
          set { if (value == (_message == null)) _message = value ? this.message : null; }
        }
        private bool ShouldSerializemessage() => messageSpecified;
        private void Resetmessage() => messageSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The extension object holds unknown fields for round trips. It is only created when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        [global::ProtoBuf.ProtoContract(Name=@"DebugLevel")]
        public enum DebugLevel
        {
            
            /// <summary>
            /// These numbers are the values on the wire, so renumbering breaks compatibility with
            /// peers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"TRACE", Value=1)]
            TRACE = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"INFO", Value=2)]
            INFO = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=3)]
            ERROR = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"FATAL", Value=4)]
            FATAL = 4
        }
        
    }
    
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
