using System;

namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Build variant: IsSpecial is true when the site is built with the SPECIAL symbol (special logo,
    /// only the equipment of type 2 listed).
    /// </summary>
    public static class ConditionalCompilation
    {
#if SPECIAL
        public static Boolean IsSpecial => true;
#else
        public static Boolean IsSpecial => false;
#endif
    }
}
