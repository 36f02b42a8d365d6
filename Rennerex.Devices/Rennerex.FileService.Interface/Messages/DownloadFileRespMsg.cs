/*
 * Reply to a download, holding the file content as a streamed body.
 */
using System.IO;
using System.ServiceModel;

namespace Rennerex.FileService.Interface.Messages
{
    [MessageContract]
    public class DownloadFileRespMsg : RespMsg, System.IDisposable
    {
        [MessageBodyMember]
        public Stream FileStream { get; set; }

        public void Dispose()
        {
            // Closing and then nulling makes repeated Dispose calls harmless.
            if (FileStream != null)
            {
                FileStream.Close();
                FileStream = null;
            }
        }
    }
}
