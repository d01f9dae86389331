namespace Lorvenex.Instruments;

public enum DclApiVersion
{
    Legacy,
    V3,
    // The v2 status paths, which the default (Legacy) selection takes.
    v2_0 = Legacy,
}
