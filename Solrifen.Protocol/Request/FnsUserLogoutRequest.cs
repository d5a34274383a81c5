/*
 * Carries a user id as an XML request with the same layout as the login request. Only the name
 * string and the response type, FnsUserLogoutResponse, differ; the response shares this request's
 * id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsUserLogoutRequest : BasicRequest
    {
        
        public int UserId { get; set; }

        
        public FnsUserLogoutRequest()
        {
            
        }

        
        public FnsUserLogoutRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            // This name is the only part of the XML that separates a logout from a login request.
            return "fns-user-logout-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsUserLogoutResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("user-id", UserId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // On a missing user-id element or bad text, the exception is logged and UserId
                // stays at 0 for a newly parsed instance.
                UserId = Convert.ToInt32(xml.Element("request").Element("user-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
