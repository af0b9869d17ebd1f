/*
 * Declares a single operation that sends an email from a recipient, a subject and a body string.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IEmailHelper
    {
        void SendMail(string recipient, string subject, string body);
    }
}
