/*
 * Maps the two authentication kinds to the strings SIGNED_CODE and PASSWORD.
 */
namespace Solrifen.Fns.Protocol.Logic
{
    public static class FnsAuthType
    {
        public enum eType
        {
            Resident,
            NonResident
        }

        /// <summary>
        /// Casts without a range check: 0 gives SIGNED_CODE, 1 gives PASSWORD, and any other number
        /// falls through the switch to an empty string.
        /// </summary>
        public static string Description(int type)
        {
            return Description((eType)type);
        }

        public static string Description(eType type)
        {
            string result = "";
            switch(type)
            {
                case eType.Resident:
                    result = "SIGNED_CODE";
                    break;

                case eType.NonResident:
                    result = "PASSWORD";
                    break;
            }
            return result;
        }

    }
}
