/*
 * Base class for replies that carry only a success flag and a description. Subclasses supply
 * GetName. This class writes and reads the shared response, result/return-value and description
 * layout that its subclasses use.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Logic;

namespace Solrifen.Protocol.Response
{
    public abstract class SimpleResponse : BasicResponse
    {
        /// <summary>
        /// Redeclared as abstract so that each subclass must supply its own wire name.
        /// </summary>
        public abstract override string GetName();

        public bool Result { get; set; }
        public string Description { get; set; }

        public SimpleResponse(string id) : base(id)
        {
            
        }

        public SimpleResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string ToString()
        {
            return new XElement("response",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("result",
                                             new XElement("return-value", 
                                                          Result.ToString().ToLower())),
                                new XElement("description", Description)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Unlike the serial-number responses, this path is strict: the root must be
                // response, with result directly below it. Result is set before Description, so a
                // reply without a description keeps its flag. A return-value of "yes" throws
                // FormatException, which is only logged.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);
                Description = xml.Element("response").Element("description").Value;
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
