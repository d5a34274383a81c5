/*
 * Contract for a response document. Unlike in IFnsDocument, ActionId is a string here; Operation
 * and SessionUI are writable, while OperationResult is read-only.
 */
using System.Xml.Serialization;

namespace Solrifen.Fns.Protocol.Interface {
    public interface IFnsDocumentResponse {
        string ToString();

        string ActionId { get; }

        string Name { get; }

        string Operation { get; set; }

        string OperationResult { get; }

        /// <summary>
        /// UID кабинета документа
        /// </summary>
        string SessionUI { get; set; }
    }
}
