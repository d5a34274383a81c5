/*
 * Contract for a protocol response, giving its name and its text form.
 */
namespace Solrifen.Protocol.Interfaces
{
    public interface IResponse
    {
        string GetName();

        string ToString();
    }
}
