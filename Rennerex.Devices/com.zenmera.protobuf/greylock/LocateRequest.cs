/*
 * Defines a protobuf-net contract of four optional signed integers: mode, search_time,
 * max_horizontal_error and max_vertical_error. Each value sits in a nullable backing field, so an
 * unset value, which reads as 0, can be told apart from an explicit 0. The serializer calls the
 * matching ShouldSerialize method and writes only fields that were set. All four use ZigZag varint
 * encoding.
 */
using System;
using System.ComponentModel;

namespace com.zenmera.protobuf.greylock
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LocateRequest")]
    public class LocateRequest : global::ProtoBuf.IExtensible
    {
        public LocateRequest() {}
        
        /// <summary>
        /// Null means the field was never set or was reset. Assigning through the property, even 0,
        /// marks it present.
        /// </summary>
        private int? _mode;
        /// <summary>
        /// ZigZag maps signed values to unsigned ones before varint encoding (0→0, -1→1, 1→2,
        /// -2→3). Small negatives then take one byte, not the ten bytes a plain negative int32
        /// varint uses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int mode
        {
            // Returns 0 when unset, so read modeSpecified to learn whether a value was actually
            // present.
            get { return _mode ?? default(int); }
            set { _mode = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool modeSpecified
        {
            get { return _mode != null; }
            // Acts only when the requested state differs from the current one. True on an unset
            // field stores the getter's value 0, so the field is then written as 0. False on a set
            // field drops the value. Setting the current state again does nothing.
            set { if (value == (_mode==null)) _mode = value ? this.mode : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset methods by member name, so they must be
        /// renamed together with the property.
        /// </summary>
        private bool ShouldSerializemode() { return modeSpecified; }
        private void Resetmode() { modeSpecified = false; }
        
        private int? _search_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"search_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int search_time
        {
            get { return _search_time ?? default(int); }
            set { _search_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool search_timeSpecified
        {
            get { return _search_time != null; }
            set { if (value == (_search_time==null)) _search_time = value ? this.search_time : (int?)null; }
        }
        private bool ShouldSerializesearch_time() { return search_timeSpecified; }
        private void Resetsearch_time() { search_timeSpecified = false; }
        
        private int? _max_horizontal_error;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"max_horizontal_error", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_horizontal_error
        {
            get { return _max_horizontal_error ?? default(int); }
            set { _max_horizontal_error = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_horizontal_errorSpecified
        {
            get { return _max_horizontal_error != null; }
            set { if (value == (_max_horizontal_error==null)) _max_horizontal_error = value ? this.max_horizontal_error : (int?)null; }
        }
        private bool ShouldSerializemax_horizontal_error() { return max_horizontal_errorSpecified; }
        private void Resetmax_horizontal_error() { max_horizontal_errorSpecified = false; }
        
        private int? _max_vertical_error;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_vertical_error", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int max_vertical_error
        {
            get { return _max_vertical_error ?? default(int); }
            set { _max_vertical_error = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool max_vertical_errorSpecified
        {
            get { return _max_vertical_error != null; }
            set { if (value == (_max_vertical_error==null)) _max_vertical_error = value ? this.max_vertical_error : (int?)null; }
        }
        private bool ShouldSerializemax_vertical_error() { return max_vertical_errorSpecified; }
        private void Resetmax_vertical_error() { max_vertical_errorSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
