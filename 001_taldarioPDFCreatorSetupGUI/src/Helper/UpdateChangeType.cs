/*
 * Lists four kinds of update change; Incompatible has ordinal 0, so it is also the default value
 * of an unset field.
 */
using taldario.PDFCreator.Setup.GUI.Banners;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public enum UpdateChangeType
    {
        Incompatible,
        Feature,
        Bugfix,
        Other
    }
}
