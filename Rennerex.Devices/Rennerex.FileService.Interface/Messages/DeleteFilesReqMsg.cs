/*
 * Request to delete named files in one directory.
 */
using System;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class DeleteFilesReqMsg : ReqMsg
    {
        /// <summary>
        /// Starts false, so ThrowExceptionIfNotExist is sent as false unless the caller sets it.
        /// </summary>
        private Boolean m_bThrowExceptionIfNotExist;

        [MessageHeader]
        public String Directory { get; set; }

        [MessageHeader]
        public String[] FileNames { get; set; }

        [MessageHeader]
        public Boolean ThrowExceptionIfNotExist 
        {
            get
            {
                return m_bThrowExceptionIfNotExist;
            }
            set
            {
                m_bThrowExceptionIfNotExist = value;
            }
        }
    }
}
