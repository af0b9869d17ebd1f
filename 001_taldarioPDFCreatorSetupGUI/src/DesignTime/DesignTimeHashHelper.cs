/*
 * Hash helper that gives an empty string for both file and stream hashes, without opening the file
 * or reading the stream.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System.IO;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeHashHelper : IHashHelper
    {
        public string GetMd5FileHash(string filename)
        {
            return "";
        }

        public string GetMd5Hash(Stream stream)
        {
            return "";
        }
    }
}
