/*
 * Defines the serializable error codes and the status object that pairs a code with a description
 * for every reply.
 */
using System;
using System.Runtime.Serialization;

namespace Rennerex.FileService.Interface.Messages
{
    [DataContract]
    public enum ErrorType
    {
        /// <summary>
        /// UnknownError is pinned at -1 and None at 0.
        /// </summary>
        [EnumMember]
        UnknownError = -1,

        [EnumMember]
        None = 0,

        /// <summary>
        /// Later members count up from None, so ServerBusy is 1, InvalidParams 2, and
        /// SrcDestDirCouldNotBeSame 13.
        /// </summary>
        [EnumMember]
        ServerBusy,

        [EnumMember]
        InvalidParams,

        [EnumMember]
        DirectoryNotSpecified,

        [EnumMember]
        FileNameNotSpecified,

        [EnumMember]
        DirectoryNotExist,

        [EnumMember]
        FolderAlreadyExist,

        [EnumMember]
        FileNotExist,

        [EnumMember]
        FileAlreadyExist,

        [EnumMember]
        FileNotAccessible,

        [EnumMember]
        InvalidDirectory,

        [EnumMember]
        InvalidFileName,

        [EnumMember]
        NumOfSrcDestFileNamesMustBeSame,

        [EnumMember]
        SrcDestDirCouldNotBeSame
    }

    [DataContract]
    public class StatusInfo
    {
       /// <summary>
       /// The private setters still let DataContractSerializer fill these on receipt, while callers
       /// set them only through the constructor.
       /// </summary>
       [DataMember]
        public ErrorType ErrorType{get; private set;}

        [DataMember]
        public String ErrorDescription {get; private set;}

        public StatusInfo(ErrorType errType, String errDesc)
        {
            ErrorType = errType;
            ErrorDescription = errDesc;
        }

        /// <summary>
        /// Each read builds a new instance with ErrorType.None and an empty description.
        /// </summary>
        public static StatusInfo Success
        {
            get
            {
                return new StatusInfo(ErrorType.None, string.Empty);
            }

        }

        public static StatusInfo UnknownError
        {
            get
            {
                String strErrDesc = "Unknown error occured.";

                return new StatusInfo(ErrorType.UnknownError, strErrDesc);
            }

        }
    }
}
