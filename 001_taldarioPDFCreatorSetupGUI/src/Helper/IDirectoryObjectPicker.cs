/*
 * Single call that invokes a user picker and returns its PickerResult.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IDirectoryObjectPicker
    {
        PickerResult InvokePickUser();
    }
}
