namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class InstallCheckResult
    {
        public InstallCheckResult(bool success, string installId)
        {
            Success = success;
            InstallId = installId;
        }

        public bool Success { get; }

        /// <summary>
        /// The beacon id the statistics server answered with; empty when it sent none.
        /// </summary>
        public string InstallId { get; }
    }
}
