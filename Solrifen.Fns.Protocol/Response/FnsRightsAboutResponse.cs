/*
 * Lists FnsRightsInfo entries; there is no constructor, so rights serializes as null until it is
 * assigned.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Interface;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRightsAboutResponse : FnsBasicResponse
    {
        public List<FnsRightsInfo> rights { get; set; }
    }
}
