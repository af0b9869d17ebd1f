namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public class Language
    {
        public Language(string iso2, string commonName, string nativeName, bool isAvailable)
        {
            Iso2 = iso2;
            CommonName = commonName;
            NativeName = nativeName;
            IsAvailable = isAvailable;
        }

        public string Iso2 { get; }
        public string CommonName { get; }
        public string NativeName { get; }

        /// <summary>
        /// False when the language exists in the application only and the setup has no texts for it.
        /// </summary>
        public bool IsAvailable { get; }
    }
}
