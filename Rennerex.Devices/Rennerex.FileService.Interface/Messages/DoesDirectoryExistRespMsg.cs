/*
 * Reply whose Boolean header reports whether the directory exists.
 */
using System;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class DoesDirectoryExistRespMsg : RespMsg
    {
        [MessageHeader]
        public Boolean ReturnedValue { get; set; }
    }
}
