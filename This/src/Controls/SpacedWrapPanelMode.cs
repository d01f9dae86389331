using System;

namespace This.Controls
{
    /// <summary>
    /// Fixed keeps the item slots as set; Adaptive widens them to fill the row.
    /// </summary>
    [Flags]
    public enum SpacedWrapPanelMode
    {
        Fixed = 0,
        Adaptive = 1
    }
}
