namespace Lorvenex.Instruments;

public enum DclApiVersion
{
    Legacy,
    V3,
}
