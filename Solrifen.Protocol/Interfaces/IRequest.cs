/*
 * Contract for a protocol request: its wire name, its text form and the response object that
 * answers it.
 */
namespace Solrifen.Protocol.Interfaces
{
    public interface IRequest
    {
        string ToString();

        string GetName();

        IResponse GetResponse();
    }
}
