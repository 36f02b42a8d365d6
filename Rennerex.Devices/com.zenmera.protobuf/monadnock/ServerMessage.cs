/*
 * Defines a protobuf-net message of optional submessages plus an optional response_ip string and
 * response_port integer. Submessage members are plain references, and null means absent. The two
 * scalar members keep a nullable backing field, so presence is not lost when their getters return
 * defaults. protobuf-net calls the ShouldSerialize methods to skip unset scalars and the Reset
 * methods to clear them. Fields with undeclared numbers are kept in the extension object and
 * written back out.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.zenmera.protobuf.monadnock
{
    [Serializable, ProtoContract(Name = @"ServerMessage")]
    public class ServerMessage : IExtensible
    {

        /// <summary>
        /// This is the same Configure type that DeviceMessage carries as configure_read.
        /// </summary>
        private Configure _configure_read_write;
        [ProtoMember(1, IsRequired = false, Name = @"configure_read_write", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Configure configure_read_write { get { return _configure_read_write; } set { _configure_read_write = value; } }

        private LocateRequest _locate_request;
        [ProtoMember(2, IsRequired = false, Name = @"locate_request", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public LocateRequest locate_request { get { return _locate_request; } set { _locate_request = value; } }

        private FotaInit _fota_init;
        [ProtoMember(3, IsRequired = false, Name = @"fota_init", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FotaInit fota_init { get { return _fota_init; } set { _fota_init = value; } }

        /// <summary>
        /// LogPullInit, FileTransferRequest and FileTransfer also appear in DeviceMessage, but
        /// under different field numbers: 8, 10 and 11 there, 4, 5 and 6 here.
        /// </summary>
        private LogPullInit _log_pull_init;
        [ProtoMember(4, IsRequired = false, Name = @"log_pull_init", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public LogPullInit log_pull_init { get { return _log_pull_init; } set { _log_pull_init = value; } }

        private FileTransferRequest _file_transfer_request;
        [ProtoMember(5, IsRequired = false, Name = @"file_transfer_request", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FileTransferRequest file_transfer_request { get { return _file_transfer_request; } set { _file_transfer_request = value; } }

        private FileTransfer _file_transfer;
        [ProtoMember(6, IsRequired = false, Name = @"file_transfer", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FileTransfer file_transfer { get { return _file_transfer; } set { _file_transfer = value; } }

        /// <summary>
        /// An unset field reads as an empty string, so check response_ipSpecified to tell absent
        /// from empty. Assigning null through the setter also marks the field absent. Setting
        /// response_ipSpecified true on an unset field stores an empty string, which will then be
        /// written.
        /// </summary>
        private string _response_ip;
        [ProtoMember(7, IsRequired = false, Name = @"response_ip", DataFormat = DataFormat.Default)]
        public string response_ip { get { return _response_ip ?? ""; } set { _response_ip = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool response_ipSpecified { get { return _response_ip != null; } set { if (value == (_response_ip == null)) _response_ip = value ? this.response_ip : null; } }
        private bool ShouldSerializeresponse_ip() { return response_ipSpecified; }
        private void Resetresponse_ip() { response_ipSpecified = false; }

        /// <summary>
        /// Uses ZigZag encoding, so a port such as 8080 becomes 16160, a two-byte varint. An absent
        /// port reads as 0.
        /// </summary>
        private int? _response_port;

        [ProtoMember(8, IsRequired = false, Name = @"response_port", DataFormat = DataFormat.ZigZag)]
        public int response_port { get { return _response_port ?? default(int); } set { _response_port = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool response_portSpecified { get { return _response_port != null; } set { if (value == (_response_port == null)) _response_port = value ? this.response_port : (int?)null; } }
        private bool ShouldSerializeresponse_port() { return response_portSpecified; }
        private void Resetresponse_port() { response_portSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
