/*
 * Defines a protobuf-net request message with two optional signed integers, mode and search_time,
 * each tracked for presence through a nullable backing field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.monadnock
{
    [Serializable, ProtoContract(Name = @"LocateRequest")]
    public class LocateRequest : IExtensible
    {

        /// <summary>
        /// An explicit 0 and an absent mode both read as 0, so modeSpecified is what tells them
        /// apart. Setting it true on an unset field stores 0, so the field gets written. Setting it
        /// false clears the field. Setting it to its current state does nothing.
        /// </summary>
        private int? _mode;

        [ProtoMember(1, IsRequired = false, Name = @"mode", DataFormat = DataFormat.ZigZag)]
        public int mode { get { return _mode ?? default(int); } set { _mode = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool modeSpecified { get { return _mode != null; } set { if (value == (_mode == null)) _mode = value ? this.mode : (int?)null; } }
        private bool ShouldSerializemode() { return modeSpecified; }
        private void Resetmode() { modeSpecified = false; }

        /// <summary>
        /// Uses the same presence pattern as mode, under field 2. The code puts no range or unit on
        /// the value.
        /// </summary>
        private int? _search_time;

        [ProtoMember(2, IsRequired = false, Name = @"search_time", DataFormat = DataFormat.ZigZag)]
        public int search_time { get { return _search_time ?? default(int); } set { _search_time = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool search_timeSpecified { get { return _search_time != null; } set { if (value == (_search_time == null)) _search_time = value ? this.search_time : (int?)null; } }
        private bool ShouldSerializesearch_time() { return search_timeSpecified; }
        private void Resetsearch_time() { search_timeSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
