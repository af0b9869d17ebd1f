/*
 * Reports the program folder. GetDirectoryName turns a base directory such as C:\App\ into C:\App.
 */
using System;
using System.IO;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class AssemblyHelper : IAssemblyHelper
    {
        public string GetAssemblyDirectory()
        {
            return Path.GetDirectoryName(Path.GetFullPath(AppContext.BaseDirectory));
        }
    }
}
