namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IHashHelper
    {
        /// <summary>
        /// The MD5 hash of the file as lower-case hex digits.
        /// </summary>
        string GetMd5FileHash(string file);
    }
}
