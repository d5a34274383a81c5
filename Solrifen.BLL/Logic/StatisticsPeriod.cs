/*
 * Statistics periods with fixed values: Day 0, Week 1, Month 2, Year 3.
 */
namespace Solrifen.BLL.Logic
{
    public static class StatisticsPeriod
    {
        public enum eType
        {
            Day = 0,
            Week = 1,
            Month = 2,
            Year = 3
        }

    }

}
