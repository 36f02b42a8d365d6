/*
 * Declares protobuf-net message contracts: Configure holds a revision and a list of opaque byte
 * blobs, FotaInit, LogPullInit and ConfigPullInit each hold a single field, FileTransferRequest
 * names a transfer and a start and length, and FileTransfer carries file and block positions with
 * optional data. Optional scalars use a nullable backing field plus a Specified property and
 * private ShouldSerialize/Reset methods, which protobuf-net finds by name to decide whether to
 * write the field. Required value-type fields have plain backing fields and are written every
 * time, even when 0. Each class keeps fields with undeclared tags in an extension object so they
 * survive decoding and re-encoding.
 */
namespace com.zenmera.protobuf
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Configure")]
    public class Configure : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means rev_num was never set. The getter then reports 0 and the field is left out of
        /// the output.
        /// </summary>
        private int? _rev_num;
        /// <summary>
        /// ZigZag maps signed values to small varints, so small negative numbers stay short: -1 is
        /// written as 1, and 1 is written as 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rev_num", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int rev_num
        {
            get { return _rev_num ?? default(int); }
            set { _rev_num = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool rev_numSpecified
        {
            get { return _rev_num != null; }
            // Setting true on an unset field stores the getter result, 0, so the field becomes
            // present with value 0. Setting false on a set field clears it to null. Setting the
            // state it already has changes nothing.
            set { if (value == (_rev_num == null)) _rev_num = value ? this.rev_num : (int?)null; }
        }
        /// <summary>
        /// protobuf-net looks up this method by name; returning false keeps tag 1 out of the
        /// encoded message.
        /// </summary>
        private bool ShouldSerializerev_num() { return rev_numSpecified; }
        /// <summary>
        /// protobuf-net also calls this by name, returning the field to the unset, omitted state.
        /// </summary>
        private void Resetrev_num() { rev_numSpecified = false; }

        private int? _rev_timestamp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rev_timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int rev_timestamp
        {
            get { return _rev_timestamp ?? default(int); }
            set { _rev_timestamp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool rev_timestampSpecified
        {
            get { return _rev_timestamp != null; }
            // Uses the same rule as rev_numSpecified: true on an unset field stores 0, and false
            // clears it.
            set { if (value == (_rev_timestamp == null)) _rev_timestamp = value ? this.rev_timestamp : (int?)null; }
        }
        private bool ShouldSerializerev_timestamp() { return rev_timestampSpecified; }
        private void Resetrev_timestamp() { rev_timestampSpecified = false; }

        /// <summary>
        /// This list is readonly and has no setter, so decoding appends to the existing list. Each
        /// byte array is written as its own length-delimited entry under tag 3, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<byte[]> _configuration = new global::System.Collections.Generic.List<byte[]>();
        [global::ProtoBuf.ProtoMember(3, Name=@"configuration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<byte[]> configuration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Created lazily to hold fields whose tags this class does not declare, so they are kept
        /// when a decoded message is encoded again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation. With createIfMissing false it returns the
        /// current holder, which stays null until something needs it.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }      

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FotaInit")]
    public class FotaInit : global::ProtoBuf.IExtensible
    {
        private string _build_id;
        /// <summary>
        /// Required string under tag 1; it is the only member of FotaInit besides the extension
        /// holder.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string build_id
        {
            get { return _build_id; }
            set { _build_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }      

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogPullInit")]
    public class LogPullInit : global::ProtoBuf.IExtensible
    {
        private string _date_range;
        /// <summary>
        /// Required string under tag 1, with the same layout as FotaInit.build_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"date_range", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string date_range
        {
            get { return _date_range; }
            set { _date_range = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }      

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConfigPullInit")]
    public class ConfigPullInit : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike the other two Init messages, this one's only field is optional and numeric, so an
        /// unset value reads as 0 but is not written.
        /// </summary>
        private int? _block_num_total;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"block_num_total", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int block_num_total
        {
            get { return _block_num_total ?? default(int); }
            set { _block_num_total = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool block_num_totalSpecified
        {
            get { return _block_num_total != null; }
            set { if (value == (_block_num_total == null)) _block_num_total = value ? this.block_num_total : (int?)null; }
        }
        private bool ShouldSerializeblock_num_total() { return block_num_totalSpecified; }
        private void Resetblock_num_total() { block_num_totalSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }      

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FileTransferRequest")]
    public class FileTransferRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This uses the enum nested in FileTransfer, so both messages share the same integer codes
        /// for the transfer type.
        /// </summary>
        private FileTransfer.FileTransferType _file_transfer_type;
        /// <summary>
        /// Enums are written as their integer value as a plain varint; for example, CONFIG_PULL is
        /// sent as 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"file_transfer_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public FileTransfer.FileTransferType file_transfer_type
        {
            get { return _file_transfer_type; }
            set { _file_transfer_type = value; }
        }
        private string _file_transfer_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"file_transfer_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string file_transfer_id
        {
            get { return _file_transfer_id; }
            set { _file_transfer_id = value; }
        }
        private int _file_transfer_start;
        /// <summary>
        /// Start and length are required ints, so they are written even when 0. ZigZag keeps a
        /// negative value short, but the field still holds only the Int32 range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"file_transfer_start", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_transfer_start
        {
            get { return _file_transfer_start; }
            set { _file_transfer_start = value; }
        }
        private int _file_transfer_length;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"file_transfer_length", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_transfer_length
        {
            get { return _file_transfer_length; }
            set { _file_transfer_length = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Holds two file counters, two block counter pairs, a file name, optional data, and the same
    /// type and id fields as FileTransferRequest. Every field except file_data is required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FileTransfer")]
    public class FileTransfer : global::ProtoBuf.IExtensible
    {
        private int _file_num;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"file_num", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_num
        {
            get { return _file_num; }
            set { _file_num = value; }
        }
        private int _file_total;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"file_total", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_total
        {
            get { return _file_total; }
            set { _file_total = value; }
        }
        private string _file_name;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"file_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string file_name
        {
            get { return _file_name; }
            set { _file_name = value; }
        }
        private byte[] _file_data;
        /// <summary>
        /// file_data is the only optional field here. A null array counts as unset and is not
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"file_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] file_data
        {
            get { return _file_data; }
            set { _file_data = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool file_dataSpecified
        {
            get { return _file_data != null; }
            // Setting false on a non-null array discards it; otherwise this follows the Specified
            // rule used by the int fields.
            set { if (value == (_file_data == null)) _file_data = value ? this.file_data : null; }
        }
        private bool ShouldSerializefile_data() { return file_dataSpecified; }
        private void Resetfile_data() { file_dataSpecified = false; }

        private int _file_block_num;
        /// <summary>
        /// file_block_num/file_block_total and block_num/block_num_total are separate required
        /// pairs under tags 5 to 8. Each is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"file_block_num", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_block_num
        {
            get { return _file_block_num; }
            set { _file_block_num = value; }
        }
        private int _file_block_total;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"file_block_total", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int file_block_total
        {
            get { return _file_block_total; }
            set { _file_block_total = value; }
        }
        private int _block_num;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"block_num", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int block_num
        {
            get { return _block_num; }
            set { _block_num = value; }
        }
        private int _block_num_total;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"block_num_total", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int block_num_total
        {
            get { return _block_num_total; }
            set { _block_num_total = value; }
        }
        /// <summary>
        /// The type and id use tags 9 and 10 here, but tags 1 and 2 in FileTransferRequest. A
        /// FileTransfer and a FileTransferRequest therefore do not decode as each other.
        /// </summary>
        private FileTransferType _file_transfer_type;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"file_transfer_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public FileTransferType file_transfer_type
        {
            get { return _file_transfer_type; }
            set { _file_transfer_type = value; }
        }
        private string _file_transfer_id;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"file_transfer_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string file_transfer_id
        {
            get { return _file_transfer_id; }
            set { _file_transfer_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// A new object holds UNKNOWN (0) until the type is set, because the backing field starts
        /// at its default.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"FileTransferType")]
        public enum FileTransferType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN", Value=0)]
            UNKNOWN = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"FOTA", Value=1)]
            FOTA = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"LOG_PULL", Value=2)]
            LOG_PULL = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"CONFIG_PULL", Value=3)]
            CONFIG_PULL = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"EOTA", Value=4)]
            EOTA = 4
        }
  
    }
  
}
