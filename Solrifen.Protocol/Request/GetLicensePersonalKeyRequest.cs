/*
 * Has no payload: the XML holds only name and id attributes, and GetResponse creates a
 * GetLicensePersonalKeyResponse with this request's id.
 */
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
	public class GetLicensePersonalKeyRequest : BasicRequest
	{
        public GetLicensePersonalKeyRequest()
        {
        }

        
        public GetLicensePersonalKeyRequest(XDocument xml)
			: base(xml)
		{
			
		}

        
		public override string GetName()
		{
			return "get-license-personal-key-request";
		}

        public override string ToString()
        {
            return new XElement("request", 
                                            new XAttribute("name",GetName()), 
                                            new XAttribute("id",id)).ToString();
        }

        public override IResponse GetResponse()
        {
            return new GetLicensePersonalKeyResponse(id);
        }

        /// <summary>
        /// With no fields to fill, nothing is read.
        /// </summary>
        protected override void Parse(XDocument xml) {}
	}
}
