namespace Solrifen.WEB.Demo
{
    /// <summary>
    /// Names shared by the operator pages: the role they demand and their area.
    /// </summary>
    public static class WebConstants
    {
        public const string OperatorRole = "Оператор";
        public const string OperatorArea = "Operator";
    }
}
