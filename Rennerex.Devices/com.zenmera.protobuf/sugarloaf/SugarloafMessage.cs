/*
 * Defines the outer protobuf-net envelope: a required Header under field 1 and an optional
 * DeviceMessage under field 3.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using com.zenmera.protobuf.monadnock;

namespace com.zenmera.protobuf.sugarloaf
{
    [Serializable, ProtoContract(Name = @"SugarloafMessage")]
    public class SugarloafMessage : IExtensible
    {
        private Header _header;
        [ProtoMember(1, IsRequired = true, Name = @"header", DataFormat = DataFormat.Default)]
        public Header header { get { return _header; } set { _header = value; } }

        /// <summary>
        /// Field number 2 is not declared. If one arrives while parsing, protobuf-net keeps it in
        /// the extension object instead of dropping it.
        /// </summary>
        private DeviceMessage _device;
        [ProtoMember(3, IsRequired = false, Name = @"device", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public DeviceMessage device { get { return _device; } set { _device = value; } }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
