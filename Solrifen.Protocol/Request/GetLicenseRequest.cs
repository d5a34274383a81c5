/*
 * Has no payload: ToString writes just the name and id attributes, Parse does nothing, and
 * GetResponse creates a GetLicenseResponse that shares this request's id.
 */
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
	public class GetLicenseRequest : BasicRequest
	{
        public GetLicenseRequest()
        {
        }

        
        public GetLicenseRequest(XDocument xml)
			: base(xml)
		{
			
		}

        
		public override string GetName()
		{
			return "get-license-request";
		}

        public override string ToString()
        {
            return new XElement("request", 
                                            new XAttribute("name",GetName()), 
                                            new XAttribute("id",id)).ToString();
        }

        public override IResponse GetResponse()
        {
            return new GetLicenseResponse(id);
        }

        /// <summary>
        /// There is no content to read.
        /// </summary>
        protected override void Parse(XDocument xml) {}
	}
}
