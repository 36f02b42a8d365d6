/*
 * Defines a small protobuf-net message with an optional signed rssi value and an optional events
 * submessage.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.monadnock
{
    [Serializable, ProtoContract(Name = @"DeviceStatus")]
    public class DeviceStatus : IExtensible
    {
        /// <summary>
        /// The nullable field records presence. rssi reads as 0 when absent. rssiSpecified and the
        /// ShouldSerialize/Reset pair let protobuf-net write the field only once it is set. ZigZag
        /// keeps negatives short: -70 encodes as 139, a two-byte varint, not ten bytes.
        /// </summary>
        private int? _rssi;

        [ProtoMember(1, IsRequired = false, Name = @"rssi", DataFormat = DataFormat.ZigZag)]
        public int rssi { get { return _rssi ?? default(int); } set { _rssi = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool rssiSpecified { get { return _rssi != null; } set { if (value == (_rssi == null)) _rssi = value ? this.rssi : (int?)null; } }
        private bool ShouldSerializerssi() { return rssiSpecified; }
        private void Resetrssi() { rssiSpecified = false; }

        private Events _events;
        [ProtoMember(2, IsRequired = false, Name = @"events", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Events events { get { return _events; } set { _events = value; } }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
