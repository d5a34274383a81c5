/*
 * Carries a samples id as an XML request. ToString writes a samples-id child, Parse reads it back,
 * and GetResponse creates a SamplesCompletedErpResponse that shares this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class SamplesCompletedErpRequest : BasicRequest
    {
        
        public int SamplesId { get; set; }

        public SamplesCompletedErpRequest()
        {
        }

        
        public SamplesCompletedErpRequest(XDocument xml)
            : base(xml)
        {
        }

        
        public override string GetName()
        {
            // This name uses underscores, unlike most names here; it is written as-is into the
            // name attribute.
            return "samples_completed_erp_request";
        }

        public override IResponse GetResponse()
        {
            return new SamplesCompletedErpResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("samples-id",SamplesId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // "8" parses to 8. A missing element or bad text throws, is logged, and leaves
                // SamplesId at its prior value.
                SamplesId = Convert.ToInt32(xml.Element("request").Element("samples-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FATAL! Exception!");
            }
        }
    }
}
