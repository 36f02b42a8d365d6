/*
 * Request to copy files from a source directory to a destination directory, with name lists and
 * flags all sent as message headers.
 */
using System;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class CopyFilesReqMsg : ReqMsg
    {
        [MessageHeader]
        public String SourceDirectory { get; set; }

        [MessageHeader]
        public String DestDirectory { get; set; }

        /// <summary>
        /// Left null unless set, like the other auto-properties here.
        /// </summary>
        [MessageHeader]
        public String[] SourceFileNames { get; set; }

        [MessageHeader]
        public String[] DestFileNames { get; set; }

        /// <summary>
        /// The three Boolean flags are backed by fields that start true, so a request built without
        /// setting them goes out with all three true.
        /// </summary>
        private Boolean m_bDefaultToSourceFileNames = true;
        [MessageHeader]
        public Boolean DefaultToSourceFileNames 
        { 
            get
            {
                return m_bDefaultToSourceFileNames;
            }
            set
            {
                m_bDefaultToSourceFileNames = value;
            }
        }

        private Boolean m_bCreateDirectoryIfNotExist = true;
        [MessageHeader]
        public Boolean CreateDirectoryIfNotExist 
        { 
            get
            {
                return m_bCreateDirectoryIfNotExist;
            }
            set
            {
                m_bCreateDirectoryIfNotExist = value;
            }
        }

        /// <summary>
        /// Unlike the matching auto-property on UploadFileReqMsg, which starts false, this flag
        /// defaults to true.
        /// </summary>
        private Boolean m_bOverwriteIfExist = true;
        [MessageHeader]
        public Boolean OverwriteIfExist 
        { 
            get
            {
                return m_bOverwriteIfExist;
            }
            set
            {
                m_bOverwriteIfExist = value;
            }
        }
    }
}
