/*
 * Declares the WCF contract for a remote file service that can check for and create directories,
 * upload, download, copy and delete files. Every operation is two-way, so the caller waits for a
 * reply message. Each request and reply is a message contract, and every reply carries a
 * StatusInfo header.
 */
using System.ServiceModel;

namespace Rennerex.FileService.Interface
{
    [ServiceContract]
    public interface IFileManagerService
    {
        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.DoesDirectoryExistRespMsg DoesDirectoryExist(Rennerex.FileService.Interface.Messages.DoesDirectoryExistReqMsg request);

        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.NoReturnedValRespMsg CreateDirectory(Rennerex.FileService.Interface.Messages.CreateDirectoryReqMsg request);

        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.NoReturnedValRespMsg UploadFile(Rennerex.FileService.Interface.Messages.UploadFileReqMsg request);

        /// <summary>
        /// The reply carries the file content as a stream body, which the caller disposes through
        /// DownloadFileRespMsg.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.DownloadFileRespMsg DownloadFile(Rennerex.FileService.Interface.Messages.DownloadFileReqMsg request);

        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.NoReturnedValRespMsg CopyFiles(Rennerex.FileService.Interface.Messages.CopyFilesReqMsg request);

        [OperationContract(IsOneWay = false)]
        Rennerex.FileService.Interface.Messages.NoReturnedValRespMsg DeleteFiles(Rennerex.FileService.Interface.Messages.DeleteFilesReqMsg request);
    }
}
