/*
 * Maps the Resident and NonResident types to Russian labels. The int overload casts and delegates,
 * so numbers other than 0 or 1 return an empty string.
 */
using System.ComponentModel;


namespace Solrifen.BLL.Logic
{
    public static class FnsUserType
    {
        public enum eType
        {
            Resident = 0,
            NonResident = 1,
        };

        public static string Description(eType type)
        {
            string s = "";

            switch (type)
            {
                case eType.Resident:
                    s = "Резидент";
                    break;
                case eType.NonResident:
                    s = "Нерезидент";
                    break;
            }

            return s;
        }

        public static string Description(int type)
        {
            return Description((eType)type);
        }
    }
}
