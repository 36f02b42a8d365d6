/*
 * Declares the outer envelope that ProtobufUtil.Serialize writes and DeserializeModern reads: a
 * ProtobufMessage with a required protocol version and one DeviceMessages body. DeviceMessages
 * holds three repeated fields of different message types, so one envelope can carry any number of
 * each, including none. Both classes keep fields with undeclared tags in an extension object.
 */
namespace com.zenmera.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtobufMessage")]
    public class ProtobufMessage : global::ProtoBuf.IExtensible
    {
        private int _protocol_version;
        /// <summary>
        /// This version is ZigZag-encoded and required, so a version of 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"protocol_version", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int protocol_version
        {
            get { return _protocol_version; }
            set { _protocol_version = value; }
        }

        private DeviceMessages _device;
        /// <summary>
        /// Required nested message under tag 2 that holds all the per-type lists.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public DeviceMessages device
        {
            get { return _device; }
            set { _device = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceMessages")]
    public class DeviceMessages : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The extension holder is used only by GetExtensionObject. Member order in the class has
        /// no bearing on the tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Repeated field under tag 1. Like the other lists it is readonly, so decoding appends to
        /// it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::com.zenmera.protobuf.monadnock.MonadnockMessage> _monadnock = new global::System.Collections.Generic.List<global::com.zenmera.protobuf.monadnock.MonadnockMessage>();
        [global::ProtoBuf.ProtoMember(1, Name=@"monadnock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.zenmera.protobuf.monadnock.MonadnockMessage> monadnock
        {
            get { return _monadnock; }
        }

        private readonly global::System.Collections.Generic.List<global::com.zenmera.protobuf.sugarloaf.SugarloafMessage> _sugarloaf = new global::System.Collections.Generic.List<global::com.zenmera.protobuf.sugarloaf.SugarloafMessage>();
        [global::ProtoBuf.ProtoMember(2, Name=@"sugarloaf", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.zenmera.protobuf.sugarloaf.SugarloafMessage> sugarloaf
        {
            get { return _sugarloaf; }
        }

        private readonly global::System.Collections.Generic.List<global::com.zenmera.protobuf.greylock.GreylockMessage> _greylock = new global::System.Collections.Generic.List<global::com.zenmera.protobuf.greylock.GreylockMessage>();
        /// <summary>
        /// Tag 10 rather than 3; this class declares no tags from 3 to 9, and such fields read from
        /// input go to extensionObject instead of being dropped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"greylock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.zenmera.protobuf.greylock.GreylockMessage> greylock
        {
            get { return _greylock; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
