/*
 * Defines the abstract request base and the requests for the existence check, download and upload.
 */
using System;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public abstract class ReqMsg
    {
    }

    [MessageContract]
    public class DoesDirectoryExistReqMsg : ReqMsg
    {
        [MessageHeader]
        public String Directory { get; set; }
    }

    [MessageContract]
    public class DownloadFileReqMsg : ReqMsg
    {
        [MessageHeader]
        public String Directory { get; set; }

        [MessageHeader]
        public String FileName { get; set; }
    }

    /// <summary>
    /// WCF allows a streamed message contract only one body member, the Stream, so every other
    /// field must be a header.
    /// </summary>
    [MessageContract]
    public class UploadFileReqMsg : ReqMsg, IDisposable
    {   
        [MessageHeader]
        public String Directory { get; set; }

        [MessageHeader]
        public String FileName { get; set; }

        /// <summary>
        /// Both flags are auto-properties and start false, unlike the matching flags on
        /// CopyFilesReqMsg.
        /// </summary>
        [MessageHeader]
        public Boolean CreateDirectoryIfNotExist { get; set; }

        [MessageHeader]
        public Boolean OverwriteIfExist { get; set; }

        [MessageBodyMember]
        public System.IO.Stream FileStream { get; set; }

        /// <summary>
        /// Closes and drops the stream, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
        }
    }
}
