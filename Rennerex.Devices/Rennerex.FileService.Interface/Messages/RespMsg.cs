/*
 * Base for all replies, adding the StatusInfo header each reply carries.
 */
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public abstract class RespMsg
    {
        [MessageHeader]
        public Rennerex.FileService.Interface.Messages.StatusInfo StatusInfo { get; set; }
    }
}
