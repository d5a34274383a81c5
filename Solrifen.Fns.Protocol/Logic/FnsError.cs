/*
 * One error entry, built from XML or from values and written back as an errors element with
 * error_code, error_desc and object_id children.
 */
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsError
    {
        public string ErrorCode { get; private set; }
        public string ErrorDescription { get; private set; }
        public string ObjectId { get; private set; }


        public FnsError(XElement xElement)
        {
            // Descendants searches at any depth, so a larger element yields its first error_code;
            // a missing child leaves the property null.
            XElement errCode = xElement.Descendants("error_code").FirstOrDefault();
            if (errCode != null)
            {
                this.ErrorCode = errCode.Value;
            }

            XElement errDescr = xElement.Descendants("error_desc").FirstOrDefault();
            if (errDescr != null)
            {
                this.ErrorDescription = errDescr.Value;
            }

            XElement objId = xElement.Descendants("object_id").FirstOrDefault();
            if (objId != null)
            {
                this.ObjectId = objId.Value;
            }
        }

        public FnsError(string errorCode, string errorDescr, string objectId)
        {
            this.ErrorCode = errorCode;
            this.ErrorDescription = errorDescr;
            this.ObjectId = objectId;
        }

        public XElement ToXml()
        {
            // Null properties still produce empty child elements; an error without object_id
            // writes an empty object_id element.
            return new XElement("errors",
                new XElement("error_code", this.ErrorCode),
                new XElement("error_desc", this.ErrorDescription),
                new XElement("object_id", this.ObjectId)
                );
        }
    }
}
