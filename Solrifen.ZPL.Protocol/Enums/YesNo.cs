/*
 * Three-state flag whose default, None, is distinct from explicit Y or N.
 */
namespace Solrifen.ZPL.Protocol.Enums
{
    public enum YesNo
    {
        None,
        Y,
        N
    };
}
