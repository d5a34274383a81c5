/*
 * Holds the address, credentials and type code of an ERP connection to be checked, and carries
 * them in a request element. Parse reads the same element names back, and GetResponse pairs the
 * request with a CheckErpResponse that has the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;

namespace Solrifen.Protocol.Request
{
    public class CheckErpRequest : BasicRequest
    {
        public string Url { get; set; }
        public string Login { get; set; }
        /// <summary>
        /// ToString writes this as plain element text; this class applies no encoding to it.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// A single-byte type code, written as its number and parsed with Convert.ToByte. Text such
        /// as "256" or "-1" throws OverflowException, which is only logged.
        /// </summary>
        public byte ErpType { get; set; }

        public CheckErpRequest() { }

        public CheckErpRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "check-erp-request";
        }

        public override string ToString()
        {
            var msg = new XElement("request",
                                   new XAttribute("name", GetName()),
                                   new XAttribute("id", id),
                                   new XElement("url", Url),
                                   new XElement("login", Login),
                                   new XElement("password", Password),
                                   new XElement("erp-type", ErpType)
                       );
            

            return msg.ToString();
        }

        public override IResponse GetResponse()
        {
            return new Response.CheckErpResponse(id);
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Url, Login and Password are taken verbatim from the element text. A missing
                // element stops the sequence at that point, leaving the later properties
                // unchanged.
                Url = xml.Element("request").Element("url").Value;
                Login = xml.Element("request").Element("login").Value;
                Password = xml.Element("request").Element("password").Value;
                ErpType = Convert.ToByte(xml.Element("request").Element("erp-type").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
