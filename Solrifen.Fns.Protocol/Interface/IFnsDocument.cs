/*
 * Minimal contract for an outgoing report: its action id and its element name.
 */
namespace Solrifen.Fns.Protocol.Interface {
    public interface IFnsDocument {

        int ActionId { get; }

        string Name { get; }
    }
}
