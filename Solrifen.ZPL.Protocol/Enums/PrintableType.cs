/*
 * Kinds of label item; None is zero, so default values mean none.
 */
namespace Solrifen.ZPL.Protocol.Enums
{
    public enum PrintableType
    {
        None,
        Text,
        BarCode,
        Image
    }
}
