/*
 * Display rotation; each member's number times 90 gives the degrees in its name, for example
 * Rotate270 = 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("136400B7-F9D5-4B59-83FA-D1E61A9AB8F1")]
    public enum DisplayOrientation
    {
        Default = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }
}
