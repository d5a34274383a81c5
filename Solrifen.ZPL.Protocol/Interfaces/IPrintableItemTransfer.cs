/*
 * Flat item description with a string kind, a value flag and text, position and rotation.
 */
using System;

namespace Solrifen.ZPL.Protocol.Interfaces
{
    public interface IPrintableItemTransfer
    {
        String type { set; get; }
        Boolean useValue { set; get; }
        string textValue { set; get; }

        int left { set; get; }
        int top { set; get; }
        int rotate { set; get; }
    }
}
