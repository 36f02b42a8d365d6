using System.IO;
using Rennerex.Devices;

namespace Rennerex.TraditionalMonitorWrapper
{
    /// <summary>
    /// Encrypts and decrypts the monitor files (DES, key = IV), as <see cref="TtxTtvParser"/> does.
    /// </summary>
    public class DNIDecryptor
    {
        /// <summary>
        /// Both calls forward to TtxTtvParser, so the file format and key handling for monitor
        /// files are defined there and not in this class.
        /// </summary>
        public static string DecryptFile(FileStream fsRead, string sKey)
        {
            return TtxTtvParser.DecryptFile(fsRead, sKey);
        }

        public static void EncryptFile(string sInputData, string sFullFilePath)
        {
            TtxTtvParser.EncryptFile(sInputData, sFullFilePath);
        }

        /// <summary>
        /// Writes the text as it is.
        /// </summary>
        public static void WritetoFile(string sText, string sFullFilePath)
        {
            // File.WriteAllText replaces any existing file and writes UTF-8 with no byte order
            // mark.
            File.WriteAllText(sFullFilePath, sText);
        }
    }
}
