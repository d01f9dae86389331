namespace Lorvenex.Data
{
    /// <summary>
    /// The statistic a gloss device shows, as StatisticEnum stores it. The first five follow
    /// TStatisticFlag's numbering.
    /// </summary>
    public enum GlossUnitStatisticType
    {
        OFF = 0,
        AVERAGE = 1,
        AVERAGE_RANGE = 2,
        AVERAGE_STDDEV = 3,
        AVERAGE_STDERROR = 4,
        RANGE = 5,
        STDDEV = 6,
        STDERROR = 7,
        MIN = 8,
        MAX = 9,
        DIRECT = 10,
    }
}
