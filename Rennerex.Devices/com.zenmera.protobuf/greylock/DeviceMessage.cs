/*
 * Defines a protobuf-net contract for a message that bundles an optional device_info block, lists
 * of modes, positions, cell_info entries and sensors, and optional configure_read, debug and
 * file-transfer parts. The serializer reads and writes each member by its tag number. It skips
 * single members that are null and writes one entry per list item. Nothing makes the parts
 * exclusive, so a decoded message may carry any mix of them. Fields with tags the class does not
 * know are kept through the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.zenmera.protobuf.greylock
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceMessage")]
    public class DeviceMessage : global::ProtoBuf.IExtensible
    {
        public DeviceMessage() {}
        
        private DeviceInfo _device_info;
        /// <summary>
        /// Tag numbers, not names, identify fields on the wire, so changing one breaks decoding by
        /// any peer using the old number. Null means absent and nothing is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"device_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DeviceInfo device_info
        {
            get { return _device_info; }
            set { _device_info = value; }
        }
        
        /// <summary>
        /// The repeated field is held in a readonly list that is never null. Deserializing appends
        /// to this same instance, and callers fill it with Add because there is no setter. An empty
        /// list writes nothing.
        /// </summary>
        private readonly List<Mode> _mode = new List<Mode>();
        [global::ProtoBuf.ProtoMember(2, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Mode> mode
        {
            get { return _mode; }
        }
  
        private readonly List<Position> _position = new List<Position>();
        [global::ProtoBuf.ProtoMember(3, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Position> position
        {
            get { return _position; }
        }        

        private readonly List<CellInfo> _cell_info = new List<CellInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"cell_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CellInfo> cell_info
        {
            get { return _cell_info; }
        }        

        private readonly List<Sensor> _sensor = new List<Sensor>();
        [global::ProtoBuf.ProtoMember(5, Name=@"sensor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Sensor> sensor
        {
            get { return _sensor; }
        }

        /// <summary>
        /// The same Configure type sits in ServerMessage at tag 1 as configure_read_write, but here
        /// it is at tag 6.
        /// </summary>
        private Configure _configure_read;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"configure_read", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Configure configure_read
        {
            get { return _configure_read; }
            set { _configure_read = value; }
        }
        
        private Debug _debug;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"debug", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Debug debug
        {
            get { return _debug; }
            set { _debug = value; }
        }
        
        /// <summary>
        /// FileTransferRequest and FileTransfer use tags 8 and 9 here but 6 and 7 in ServerMessage,
        /// so the tag goes with the envelope, not the type.
        /// </summary>
        private FileTransferRequest _file_transfer_request;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"file_transfer_request", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FileTransferRequest file_transfer_request
        {
            get { return _file_transfer_request; }
            set { _file_transfer_request = value; }
        }
        
        private FileTransfer _file_transfer;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"file_transfer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FileTransfer file_transfer
        {
            get { return _file_transfer; }
            set { _file_transfer = value; }
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates this lazily, only when createIfMissing is true. It
        /// holds fields read from the wire whose tags match none above, so they survive a read
        /// followed by a rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
