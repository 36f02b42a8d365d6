/*
 * Defines a protobuf-net message that groups one required device_info submessage with optional
 * submessages and a repeated list of sugarloaf Sensor entries, each under a fixed field number.
 * protobuf-net does all encoding and parsing from the attributes, and the class only holds
 * references. Optional members are plain references left null when absent, so callers test
 * presence by comparing with null. SugarloafMessage carries an instance of this type in its device
 * field.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using com.zenmera.protobuf.sugarloaf;

namespace com.zenmera.protobuf.monadnock
{
    [Serializable, ProtoContract(Name = @"DeviceMessage")]
    public class DeviceMessage : IExtensible
    {

        /// <summary>
        /// Field 1 is the only member marked required, so it is the one submessage the contract
        /// expects in every DeviceMessage.
        /// </summary>
        private DeviceInfo _device_info;
        [ProtoMember(1, IsRequired = true, Name = @"device_info", DataFormat = DataFormat.Default)]
        public DeviceInfo device_info { get { return _device_info; } set { _device_info = value; } }

        private DeviceStatus _device_status;
        /// <summary>
        /// The DefaultValue(null) attribute matches the null default of the reference, so an unset
        /// status is simply not written.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"device_status", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public DeviceStatus device_status { get { return _device_status; } set { _device_status = value; } }

        private Position _position;
        [ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Position position { get { return _position; } set { _position = value; } }

        private CellInfo _cell_info;
        [ProtoMember(4, IsRequired = false, Name = @"cell_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public CellInfo cell_info { get { return _cell_info; } set { _cell_info = value; } }

        /// <summary>
        /// The list is readonly and created once, so it is never null. protobuf-net appends one
        /// Sensor for each field 5 it parses. An empty list writes nothing. Callers add to or clear
        /// this list rather than replacing it.
        /// </summary>
        private readonly List<Sensor> _sensor = new List<Sensor>();
        [ProtoMember(5, Name = @"sensor", DataFormat = DataFormat.Default)]
        public List<Sensor> sensor { get { return _sensor; } }

        private Configure _configure_read;
        [ProtoMember(6, IsRequired = false, Name = @"configure_read", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Configure configure_read { get { return _configure_read; } set { _configure_read = value; } }

        private Debug _debug;
        [ProtoMember(7, IsRequired = false, Name = @"debug", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Debug debug { get { return _debug; } set { _debug = value; } }

        private LogPullInit _log_pull_init;
        [ProtoMember(8, IsRequired = false, Name = @"log_pull_init", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public LogPullInit log_pull_init { get { return _log_pull_init; } set { _log_pull_init = value; } }

        private ConfigPullInit _config_pull_init;
        [ProtoMember(9, IsRequired = false, Name = @"config_pull_init", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ConfigPullInit config_pull_init { get { return _config_pull_init; } set { _config_pull_init = value; } }

        private FileTransferRequest _file_transfer_request;
        [ProtoMember(10, IsRequired = false, Name = @"file_transfer_request", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FileTransferRequest file_transfer_request { get { return _file_transfer_request; } set { _file_transfer_request = value; } }

        private FileTransfer _file_transfer;
        [ProtoMember(11, IsRequired = false, Name = @"file_transfer", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FileTransfer file_transfer { get { return _file_transfer; } set { _file_transfer = value; } }
        /// <summary>
        /// Holds fields whose numbers this contract does not declare, so they survive a
        /// parse-and-write round trip. GetExtensionObject creates that store only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
