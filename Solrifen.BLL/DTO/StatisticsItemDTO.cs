/*
 * One statistics row: a date, a status and the count recorded for that pair.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class StatisticsItemDTO: AbstractDTO
    {
        public DateTime date { get; set; }
        public int count { get; set; }
        public int status { get; set; }
        public StatisticsItemDTO()
        { }
    }
}
