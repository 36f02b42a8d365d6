/*
 * Reply that carries only the inherited StatusInfo header.
 */
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class NoReturnedValRespMsg : RespMsg
    {        
    }
}
