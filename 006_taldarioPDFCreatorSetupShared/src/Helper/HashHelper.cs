/*
 * Streams the file through MD5 rather than loading it whole. The result is 32 lower-case hex
 * characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class HashHelper : IHashHelper
    {
        public string GetMd5FileHash(string file)
        {
            using (var stream = File.OpenRead(file))
                return Convert.ToHexStringLower(MD5.HashData(stream));
        }
    }
}
