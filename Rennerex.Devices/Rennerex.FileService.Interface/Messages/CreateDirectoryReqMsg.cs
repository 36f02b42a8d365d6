/*
 * Request naming a directory to create, sent as a header.
 */
using System;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class CreateDirectoryReqMsg : ReqMsg
    {
        [MessageHeader]
        public String Directory { get; set; }
    }
}
