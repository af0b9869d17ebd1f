/*
 * Design-time update download view model with real file and path wrappers, but with a downloader
 * that fetches nothing and a hash helper that returns empty hashes.
 */
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemWrapper.IO;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeUpdateDownloadViewModel : UpdateDownloadViewModel
    {
        public DesignTimeUpdateDownloadViewModel() :
            base(new DefaultLanguageTranslationUpdater(), new FileWrap(), new DesignTimeDownloader(), new PathWrap(), new DesignTimeHashHelper())
        {
        }
    }
}
