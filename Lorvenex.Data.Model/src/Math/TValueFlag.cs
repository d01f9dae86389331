/*
 * Value state flags; Failed combines OK and Inv, giving 3.
 */
using System;

namespace Lorvenex.Data.Math
{
    [Flags]
    public enum TValueFlag
    {
        None = 0,
        Inv = 1 << 0,
        OK = 1 << 1,
        Failed = OK | Inv,
    }
}
