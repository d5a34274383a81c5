using System;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Number and kind of the children found in a package.
    /// </summary>
    public class ChildListTuple
    {
        public Int32 Count { get; set; }
        public PackageType.eType? ChildType { get; set; }
    }
}
