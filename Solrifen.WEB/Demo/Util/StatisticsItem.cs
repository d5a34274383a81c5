namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Statuses of the statistics rows shown on the dashboard chart.
    /// </summary>
    public static class StatisticsItem
    {
        public enum eStatus { Work, Error, Stop, NotWork }
    }
}
