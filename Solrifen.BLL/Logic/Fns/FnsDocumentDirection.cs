/*
 * Maps a document direction code, 0 for outgoing or 1 for incoming, to a label and an icon class
 * name; the int overloads cast and forward to the enum overloads.
 */
namespace Solrifen.BLL.Logic.Fns
{
    public static class FnsDocumentDirection
    {
        public enum eType:int
        {
            Outgoing = 0,
            Incoming = 1,
        }

        /// <summary>
        /// Any other int casts without error and yields an empty string from both methods.
        /// </summary>
        public static string Desctiption(int type)
        {
            return Desctiption((eType)type);
        }

        public static string Desctiption(eType type)
        {
            string result = "";
            switch (type)
            {
                case eType.Outgoing: result = "Исходящий"; break;
                case eType.Incoming: result = "Входящий"; break;
            }
            return result;
        }

        public static string Icon(int type)
        {
            return Icon((eType)type);
        }

        public static string Icon(eType type)
        {
            string result = "";
            switch (type)
            {
                case eType.Outgoing: result = "fa-sign-out"; break;
                case eType.Incoming: result = "fa-sign-in"; break;
            }
            return result;
        }
    }
}
