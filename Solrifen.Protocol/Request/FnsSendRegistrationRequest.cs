/*
 * Carries a registration id and an initiator id as an XML request. ToString writes both as child
 * elements, Parse reads them back by element name, and GetResponse creates an
 * FnsSendRegistrationResponse that shares this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsSendRegistrationRequest : BasicRequest
    {
        
        public int InitiatorId { get; set; }

        
        public int RegistrationId { get; set; }

        
        public FnsSendRegistrationRequest()
        {
            
        }

        
        public FnsSendRegistrationRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "fns-send-registration-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsSendRegistrationResponse(id);
        }

        
        public override string ToString()
        {
            // registration-id is written before initiator-id; Parse matches by name, so the order
            // is not required.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("registration-id", RegistrationId),
                                new XElement("initiator-id", InitiatorId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Both ints are converted inside one try. If registration-id fails, for instance
                // with "12a" giving FormatException, InitiatorId is not read, and the error is
                // logged without being rethrown.
                RegistrationId = Convert.ToInt32(xml.Element("request").Element("registration-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
