/*
 * User picker that opens no dialog and returns a fixed result built from false and an empty
 * string.
 */
using taldario.PDFCreator.Setup.GUI.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    public class DesignTimeDirectoryObjectPicker : IDirectoryObjectPicker
    {
        public PickerResult InvokePickUser()
        {
            return new PickerResult(false, "");
        }
    }
}
