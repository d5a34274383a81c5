/*
 * Serial lengths per package kind; readonly fields are read at runtime.
 */
namespace Solrifen.BLL.Logic
{
    public static class PackageSerialLength
    {
        public static readonly int SimplePackage = 13;
        public static readonly int TransportPackage = 18;
    }
}
