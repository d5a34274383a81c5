/*
 * Serializes a unit_unpack report: the base request, the package sscc and, only when requested, an
 * is_recursive flag, all wrapped by AddRoot.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    /// <summary>
    /// Отчёт об отмене агрегирования упаковок
    /// </summary>
    public class Fns912UnitUnpackDocument : FnsBasicDocument
    {

        public string sscc { get; set; }
        public bool is_recursive { get; set; }

        public Fns912UnitUnpackDocument()
        {
            is_recursive = false;
        }


        public override int ActionId =>FnsDocumentList.unit_unpack.id;

        public override string Name => FnsDocumentList.unit_unpack.name;

        public override string ToString()
        {
            var x = CreateRequest();
            x.Add(new XElement("sscc", sscc));
            // When false the element is left out entirely, so it only ever appears with the
            // lowercase text "true".
            if (is_recursive)
            {
                x.Add(new XElement("is_recursive", is_recursive.ToString().ToLower()));
            }

            return AddRoot(x).ToString();
        }

    }
}
