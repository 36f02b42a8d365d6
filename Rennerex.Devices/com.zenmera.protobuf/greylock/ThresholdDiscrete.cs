/*
 * Defines a protobuf-net contract of two optional ZigZag-encoded integers, on_off and
 * current_value, using the same nullable-field pattern as LocateRequest. An unset field reads as
 * 0, its Specified flag is false, and it is left out of the output.
 */
using System;
using System.ComponentModel;

namespace com.zenmera.protobuf.greylock
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ThresholdDiscrete")]
    public class ThresholdDiscrete : global::ProtoBuf.IExtensible
    {
        public ThresholdDiscrete() {}
        
        /// <summary>
        /// on_off is an int with no range check, so any signed value is stored and sent, not only 0
        /// or 1.
        /// </summary>
        private int? _on_off;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"on_off", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int on_off
        {
            get { return _on_off ?? default(int); }
            set { _on_off = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool on_offSpecified
        {
            get { return _on_off != null; }
            set { if (value == (_on_off==null)) _on_off = value ? this.on_off : (int?)null; }
        }
        private bool ShouldSerializeon_off() { return on_offSpecified; }
        private void Reseton_off() { on_offSpecified = false; }
        
        private int? _current_value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"current_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int current_value
        {
            get { return _current_value ?? default(int); }
            set { _current_value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool current_valueSpecified
        {
            get { return _current_value != null; }
            // Setting this to true when unset stores 0, which is then written. Setting it false
            // clears a stored value, and Resetcurrent_value does the same through this flag.
            set { if (value == (_current_value==null)) _current_value = value ? this.current_value : (int?)null; }
        }
        private bool ShouldSerializecurrent_value() { return current_valueSpecified; }
        private void Resetcurrent_value() { current_valueSpecified = false; }
        
        /// <summary>
        /// Keeps fields with unrecognised tags, so a decode followed by a re-encode preserves them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
