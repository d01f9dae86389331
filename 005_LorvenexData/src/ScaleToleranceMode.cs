namespace Lorvenex.Data
{
    /// <summary>
    /// Chooses how a scale tolerance is interpreted.
    /// </summary>
    public enum ScaleToleranceMode
    {
        Relative,
        Absolute,
        Percental,
        PercentalRelative,
    }
}
