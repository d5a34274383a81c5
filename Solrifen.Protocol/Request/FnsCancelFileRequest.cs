/*
 * Asks for a file, identified by its numeric id, to be cancelled on behalf of an initiating user.
 * ToString and Parse use the elements file-id and initiator-id, and GetResponse pairs the request
 * with an FnsCancelFileResponse that has the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class FnsCancelFileRequest : BasicRequest
    {
        public int InitiatorId { get; set; }
        public int FileId { get; set; }

        public FnsCancelFileRequest() { }

        public FnsCancelFileRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "fns-cancel-file-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsCancelFileResponse(id);
        }

        public override string ToString()
        {
            var msg = new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("file-id", FileId),
                new XElement("initiator-id", InitiatorId)
                );

            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // FileId is assigned first, so a missing or malformed initiator-id still leaves
                // the new FileId in place. The exception is logged and swallowed.
                FileId = Convert.ToInt32(xml.Element("request").Element("file-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
