/*
 * The body carries group_name and a list of rights strings, and FnsRequestParser maps the
 * rights/create_group path to this type.
 */
using System.Collections.Generic;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// создания группы
    /// </summary>
    public class FnsRightsCreateGroupRequest : FnsBasicRequest
    {
        public override string Url => "rights/create_group";
        public string group_name { get; set; }
        public List<string> rights { get; set; }
    }
}
