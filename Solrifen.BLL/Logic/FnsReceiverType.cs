/*
 * Maps two receiver kinds, UL and FL, to their own Russian labels. The int overload casts without
 * checking, so any number other than 0 or 1 gives an empty string.
 */
using System.ComponentModel;


namespace Solrifen.BLL.Logic
{
    public static class FnsReceiverType
    {
        public enum eType
        {
            UL = 0,
            FL = 1,
        };

        public static string Description(int type)
        {
            return Description((eType)type);
        }

        public static string Description(eType type)
        {
            var s = "";

            switch (type)
            {
                case eType.UL:
                    s = "Юридическое лицо";
                    break;
                case eType.FL:
                    s = "Физическое лицо";
                    break;
            }

            return s;
        }
    }
}
