/*
 * Pairs a float with a flag; IsValidFlag rejects flags 0 and 1.
 */
namespace Lorvenex.Data.Math
{
    public struct TValue
    {
        public float value;
        public short flag;
        public bool IsValidFlag()
        {
            return ((flag != 1) && (flag != 0));
        }
    }
}
