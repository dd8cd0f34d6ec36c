/*
 * Single-method contract that opens email on the host.
 */
namespace FenroRa
{
    public interface IEmail
    {
        void openEmail();
    }
}
