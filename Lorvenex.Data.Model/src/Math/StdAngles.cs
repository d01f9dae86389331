/*
 * Numbers six angles 0 to 5; TDisplayAngles uses the same order as bit positions.
 */
using System;

namespace Lorvenex.Data.Math
{
    internal enum StdAngles
    {
        DA_n15 = 0,
        DA_15 = 1,
        DA_25 = 2,
        DA_45 = 3,
        DA_75 = 4,
        DA_110 = 5,
    }
}
