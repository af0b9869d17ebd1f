/*
 * Asks for a user to be picked and returns the outcome as a PickerResult.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IDirectoryObjectPicker
    {
        PickerResult InvokePickUser();
    }
}
