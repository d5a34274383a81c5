/*
 * Carries the full profile of a user to be created: the initiator and system-user ids, three
 * flags, a category, names, email, login details and a certificate. ToString writes each property
 * as its own element under a request named fns-create-user-request. Parse reads them back by name,
 * and GetResponse pairs the request with an FnsCreateUserResponse that has the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class FnsCreateUserRequest : BasicRequest
    {
        public int InitiatorId { get; set; }
        public int SystemUserId { get; set; }
        /// <summary>
        /// XElement writes the boolean properties as "true" or "false". Convert.ToBoolean in Parse
        /// accepts these regardless of case.
        /// </summary>
        public bool IsTest { get; set; }
        public bool IsDefault { get; set; }
        public int Category { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Handled as opaque text; this class neither decodes nor checks it.
        /// </summary>
        public string Certificate { get; set; }
        public bool Active { get; set; }

        public FnsCreateUserRequest() { }

        public FnsCreateUserRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "fns-create-user-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsCreateUserResponse(id);
        }

        public override string ToString()
        {
            // The element order here differs from the order Parse reads in. Since each element is
            // fetched by name, the order does not matter.
            var msg = new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("initiator-id", InitiatorId),
                new XElement("system-user-id", SystemUserId),
                new XElement("is-test", IsTest),
                new XElement("is-default", IsDefault),
                new XElement("last-name", LastName),
                new XElement("first-name", FirstName),
                new XElement("middle-name", MiddleName),
                new XElement("email", Email),
                new XElement("category", Category),
                new XElement("username", Username),
                new XElement("password", Password),
                new XElement("certificate", Certificate),
                new XElement("active", Active));

            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Parsing runs through the numbers, then the booleans, then the strings in one
                // try, and stops at the first failure. For example, a category of "x" throws
                // FormatException after both ids are set, leaving the flags and all text fields
                // unchanged. An is-test of "1" fails too, because Convert.ToBoolean accepts only
                // "true" or "false" text.
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                SystemUserId = Convert.ToInt32(xml.Element("request").Element("system-user-id").Value);

                Category = Convert.ToInt32(xml.Element("request").Element("category").Value);
                IsTest = Convert.ToBoolean(xml.Element("request").Element("is-test").Value);
                IsDefault = Convert.ToBoolean(xml.Element("request").Element("is-default").Value);
                Active = Convert.ToBoolean(xml.Element("request").Element("active").Value);
                // Text fields take the element's text as it is. An empty element such as
                // <middle-name /> gives an empty string, whereas a missing element throws and ends
                // parsing.
                LastName = xml.Element("request").Element("last-name").Value;
                FirstName = xml.Element("request").Element("first-name").Value;
                MiddleName = xml.Element("request").Element("middle-name").Value;
                Email = xml.Element("request").Element("email").Value;
                Username = xml.Element("request").Element("username").Value;
                Password = xml.Element("request").Element("password").Value;
                Certificate = xml.Element("request").Element("certificate").Value;
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
