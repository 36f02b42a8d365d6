/*
 * Defines a protobuf-net contract for a second envelope holding optional configure_read_write,
 * locate_request, fota_init, log_pull_init and file-transfer parts plus a list of modes. As in
 * DeviceMessage, each single part is null when absent and skipped on write. The mode list is never
 * null, and any combination of parts may be present. Fields with unknown tags are kept in the
 * extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.zenmera.protobuf.greylock
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerMessage")]
    public class ServerMessage : global::ProtoBuf.IExtensible
    {
        public ServerMessage() {}
        
        /// <summary>
        /// Tag 1 here, while DeviceMessage carries the same Configure type as configure_read at tag
        /// 6.
        /// </summary>
        private Configure _configure_read_write;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"configure_read_write", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Configure configure_read_write
        {
            get { return _configure_read_write; }
            set { _configure_read_write = value; }
        }
        
        /// <summary>
        /// The nested LocateRequest keeps its own presence flags. An attached request with no
        /// fields set still serializes as an empty sub-message, which differs from leaving this
        /// null.
        /// </summary>
        private LocateRequest _locate_request;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"locate_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LocateRequest locate_request
        {
            get { return _locate_request; }
            set { _locate_request = value; }
        }
        
        /// <summary>
        /// Same Mode type and readonly-list handling as DeviceMessage.mode, but at tag 3 rather
        /// than 2. Deserializing appends to the existing list.
        /// </summary>
        private readonly List<Mode> _mode = new List<Mode>();
        [global::ProtoBuf.ProtoMember(3, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Mode> mode
        {
            get { return _mode; }
        }
  
        private FotaInit _fota_init;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fota_init", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FotaInit fota_init
        {
            get { return _fota_init; }
            set { _fota_init = value; }
        }
        
        private LogPullInit _log_pull_init;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"log_pull_init", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LogPullInit log_pull_init
        {
            get { return _log_pull_init; }
            set { _log_pull_init = value; }
        }
        
        /// <summary>
        /// Tags 6 and 7 here against 8 and 9 in DeviceMessage, so keep each numbering tied to its
        /// envelope.
        /// </summary>
        private FileTransferRequest _file_transfer_request;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"file_transfer_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FileTransferRequest file_transfer_request
        {
            get { return _file_transfer_request; }
            set { _file_transfer_request = value; }
        }

        private FileTransfer _file_transfer;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"file_transfer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FileTransfer file_transfer
        {
            get { return _file_transfer; }
            set { _file_transfer = value; }
        }

        /// <summary>
        /// Stays null until the serializer or a caller asks for it with createIfMissing set to
        /// true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
