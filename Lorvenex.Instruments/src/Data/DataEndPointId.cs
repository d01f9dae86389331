namespace Lorvenex.Data
{
    /// <summary>
    /// End points of the instrument protocol. Communication is the PC side, whose id the driver
    /// wrapper sends as the source id of every command (1).
    /// </summary>
    public enum DataEndPointId
    {
        Communication = 1
    }
}
