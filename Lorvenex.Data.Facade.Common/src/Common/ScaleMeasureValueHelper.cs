/*
 * Classifies ScaleMeasureValue members as absolute or delta and into colour-space groups, converts
 * between paired absolute and delta members, and supplies short default names. IsAbsolute is the
 * base test: it lists the delta members and treats every other member as absolute. IsDelta,
 * IsDeltaOnly, ToAbsolute and ToDelta all build on it. The group tests overlap, and IsDeltaOnly
 * removes the grouped members from the delta set. ToAbsolute throws for a delta member with no
 * pair, while ToDelta returns null for an absolute member with no pair.
 */
using System;
namespace Lorvenex.Data.Common
{
    public static class ScaleMeasureValueHelper
    {
        /// <summary>
        ///     Denotes whether this value is an absolute scale rather than a delta scale.
        /// </summary>
        /// <param name="scaleMeasureValue">The scale measure value.</param>
        /// <returns>True if the value is an absolute scale; otherwise false.</returns>
        public static bool IsAbsolute( this ScaleMeasureValue scaleMeasureValue )
        {
            // The cases list the delta members, and the default makes every member not listed
            // absolute. For example, L, G, Sa and IntEmi are absolute, while DL and DE are not.
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.DB:
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.DH:
                case ScaleMeasureValue.DE:
                case ScaleMeasureValue.DS:
                case ScaleMeasureValue.DSi:
                case ScaleMeasureValue.DSa:
                case ScaleMeasureValue.DG:
                case ScaleMeasureValue.DeMean:
                case ScaleMeasureValue.DeTotal:
                case ScaleMeasureValue.DsTotal:
                case ScaleMeasureValue.DSE:
                case ScaleMeasureValue.Xvalue:
                case ScaleMeasureValue.DFlop:
                case ScaleMeasureValue.Dx:
                case ScaleMeasureValue.Dy:
                case ScaleMeasureValue.Dz:
                case ScaleMeasureValue.DX:
                case ScaleMeasureValue.DY:
                case ScaleMeasureValue.DZ:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        ///     Denotes whether this scale is a "delta" type, which can contain positive or negative values.
        /// </summary>
        /// <param name="scaleMeasureValue">The scale measure value.</param>
        /// <returns>True if can be negative or positive; otherwise false.</returns>
        public static bool IsDelta( this ScaleMeasureValue scaleMeasureValue )
        {
            // The exact complement of IsAbsolute, so adding a case there also changes this result.
            return !IsAbsolute( scaleMeasureValue );
        }

        public static bool IsDeltaOnly( this ScaleMeasureValue scaleMeasureValue )
        {
            // Checking member by member, eight remain: DE, DS, DeMean, DeTotal, DsTotal, DSE,
            // Xvalue and Dz. Dz remains because neither IsXYZ nor IsxyY lists it. For every one of
            // them except Dz, ToAbsolute throws.
            return scaleMeasureValue.IsDelta()
                   && !scaleMeasureValue.IsLabCh()
                   && !scaleMeasureValue.IsxyXYZ()
                   && scaleMeasureValue != ScaleMeasureValue.DFlop
                   && scaleMeasureValue != ScaleMeasureValue.DG
                   && scaleMeasureValue != ScaleMeasureValue.DSi
                   && scaleMeasureValue != ScaleMeasureValue.DSa;
        }

        /// <summary>
        ///     Denotes whether the value is a delta or absolute scale of LCh coordinates.
        /// </summary>
        /// <param name="scaleMeasureValue">The scale measure value.</param>
        /// <returns>True if value is a delta or absolute scale of LCh coordinates.</returns>
        public static bool IsLabCh( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.L:
                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.A:
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.B:
                case ScaleMeasureValue.DB:
                case ScaleMeasureValue.C:
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.H:
                case ScaleMeasureValue.DH:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The IsLabCh set without C, DC, H and DH.
        /// </summary>
        public static bool IsLab( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.L:
                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.A:
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.B:
                case ScaleMeasureValue.DB:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The IsLabCh set without a and b; L and DL belong to both IsLab and IsLch.
        /// </summary>
        public static bool IsLch( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.L:
                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.C:
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.H:
                case ScaleMeasureValue.DH:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Includes both the absolute members Si and Sa and their delta pairs DSi and DSa.
        /// </summary>
        public static bool IsSparkle( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.DSi:
                case ScaleMeasureValue.DSa:
                case ScaleMeasureValue.Sa:
                case ScaleMeasureValue.Si:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsxyXYZ( this ScaleMeasureValue scaleMeasureValue )
        {
            // Y and DY appear in both groups, so either test matches them.
            return scaleMeasureValue.IsXYZ() || scaleMeasureValue.IsxyY();
        }

        public static bool IsXYZ( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.X:
                case ScaleMeasureValue.DX:
                case ScaleMeasureValue.Y:
                case ScaleMeasureValue.DY:
                case ScaleMeasureValue.Z:
                case ScaleMeasureValue.DZ:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsxyY( this ScaleMeasureValue scaleMeasureValue )
        {
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.x:
                case ScaleMeasureValue.Dx:
                case ScaleMeasureValue.y:
                case ScaleMeasureValue.Dy:
                case ScaleMeasureValue.Y:
                case ScaleMeasureValue.DY:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        ///     Converts the specified scale to its absolute variant.  Can throw exception.
        /// </summary>
        /// <param name="scaleMeasureValue">The scale measure value.</param>
        /// <returns>The converted measure value.</returns>
        public static ScaleMeasureValue ToAbsolute( this ScaleMeasureValue scaleMeasureValue )
        {
            // The early return sends absolute members back unchanged, including those with no
            // delta pair, such as G.
            if ( scaleMeasureValue.IsAbsolute() )
            {
                return scaleMeasureValue;
            }

            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.DL:
                    return ScaleMeasureValue.L;
                case ScaleMeasureValue.DA:
                    return ScaleMeasureValue.A;
                case ScaleMeasureValue.DB:
                    return ScaleMeasureValue.B;
                case ScaleMeasureValue.DC:
                    return ScaleMeasureValue.C;
                case ScaleMeasureValue.DH:
                    return ScaleMeasureValue.H;
                case ScaleMeasureValue.DFlop:
                    return ScaleMeasureValue.Flop;
                case ScaleMeasureValue.DX:
                    return ScaleMeasureValue.X;
                case ScaleMeasureValue.DY:
                    return ScaleMeasureValue.Y;
                case ScaleMeasureValue.DZ:
                    return ScaleMeasureValue.Z;
                case ScaleMeasureValue.Dx:
                    return ScaleMeasureValue.x;
                case ScaleMeasureValue.Dy:
                    return ScaleMeasureValue.y;
                case ScaleMeasureValue.Dz:
                    return ScaleMeasureValue.z;
                // DG pairs with AG, not G. ToDelta uses the same pairing, so G has no delta
                // member.
                case ScaleMeasureValue.DG:
                    return ScaleMeasureValue.AG;
                case ScaleMeasureValue.DSi:
                    return ScaleMeasureValue.Si;
                case ScaleMeasureValue.DSa:
                    return ScaleMeasureValue.Sa;
                default:
                    // Reached only by delta members with no pair: DE, DS, DeMean, DeTotal,
                    // DsTotal, DSE and Xvalue.
                    throw new ArgumentOutOfRangeException(
                        "scaleMeasureValue",
                        "No absolute scale exists for " + scaleMeasureValue );
            }
        }

        /// <summary>
        ///     Converts the specified scale to its delta variant.
        /// </summary>
        /// <param name="scaleMeasureValue">The scale measure value.</param>
        /// <returns>The converted measure value if it exists.</returns>
        public static ScaleMeasureValue? ToDelta( this ScaleMeasureValue scaleMeasureValue )
        {
            // Delta members come back unchanged. The nullable return lets the switch report an
            // absolute member with no pair.
            if ( scaleMeasureValue.IsDelta() )
            {
                return scaleMeasureValue;
            }

            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.L:
                    return ScaleMeasureValue.DL;
                case ScaleMeasureValue.A:
                    return ScaleMeasureValue.DA;
                case ScaleMeasureValue.B:
                    return ScaleMeasureValue.DB;
                case ScaleMeasureValue.C:
                    return ScaleMeasureValue.DC;
                case ScaleMeasureValue.H:
                    return ScaleMeasureValue.DH;
                case ScaleMeasureValue.Flop:
                    return ScaleMeasureValue.DFlop;
                case ScaleMeasureValue.X:
                    return ScaleMeasureValue.DX;
                case ScaleMeasureValue.Y:
                    return ScaleMeasureValue.DY;
                case ScaleMeasureValue.Z:
                    return ScaleMeasureValue.DZ;
                case ScaleMeasureValue.x:
                    return ScaleMeasureValue.Dx;
                case ScaleMeasureValue.y:
                    return ScaleMeasureValue.Dy;
                case ScaleMeasureValue.z:
                    return ScaleMeasureValue.Dz;
                case ScaleMeasureValue.AG:
                    return ScaleMeasureValue.DG;
                case ScaleMeasureValue.Si:
                    return ScaleMeasureValue.DSi;
                case ScaleMeasureValue.Sa:
                    return ScaleMeasureValue.DSa;
                default:
                    // Absolute members with no delta pair, such as G or IntEmi, give null, so
                    // callers must check HasValue.
                    return null;
            }
        }

        public static string GetDefaultName( this ScaleMeasureValue scaleMeasureValue )
        {
            // Some members share the same text: AG and G give "G", DE and DeMean give "dE", and
            // Xvalue and X give "X". The name alone therefore does not identify the member.
            switch ( scaleMeasureValue )
            {
                case ScaleMeasureValue.DL:
                    return "dL*";
                case ScaleMeasureValue.L:
                    return "L*";
                case ScaleMeasureValue.DA:
                    return "da*";
                case ScaleMeasureValue.A:
                    return "a*";
                case ScaleMeasureValue.DB:
                    return "db*";
                case ScaleMeasureValue.B:
                    return "b*";
                case ScaleMeasureValue.DC:
                    return "dC*";
                case ScaleMeasureValue.C:
                    return "C*";
                case ScaleMeasureValue.DH:
                    return "dH*";
                case ScaleMeasureValue.H:
                    return "h";
                case ScaleMeasureValue.DSi:
                    return "dSi";
                case ScaleMeasureValue.Si:
                    return "Si";
                case ScaleMeasureValue.DSa:
                    return "dSa";
                case ScaleMeasureValue.Sa:
                    return "Sa";
                case ScaleMeasureValue.AG:
                    return "G";
                case ScaleMeasureValue.G:
                    return "G";
                case ScaleMeasureValue.DG:
                    return "dG";
                case ScaleMeasureValue.DS:
                    return "dS";
                case ScaleMeasureValue.DSE:
                    return "dSE";
                case ScaleMeasureValue.DeTotal:
                    return "dEt";
                case ScaleMeasureValue.DE:
                    return "dE";
                case ScaleMeasureValue.Xvalue:
                    return "X";
                case ScaleMeasureValue.DsTotal:
                    return "dSt";
                case ScaleMeasureValue.DTTotal:
                    return "dTT";
                case ScaleMeasureValue.DeMean:
                    return "dE";
                case ScaleMeasureValue.Dx:
                    return "dx";
                case ScaleMeasureValue.Dy:
                    return "dy";
                case ScaleMeasureValue.DX:
                    return "dX";
                case ScaleMeasureValue.DY:
                    return "dY";
                case ScaleMeasureValue.DZ:
                    return "dZ";
                case ScaleMeasureValue.x:
                    return "x";
                case ScaleMeasureValue.y:
                    return "y";
                case ScaleMeasureValue.z:
                    return "z";
                case ScaleMeasureValue.X:
                    return "X";
                case ScaleMeasureValue.Y:
                    return "Y";
                case ScaleMeasureValue.Z:
                    return "Z";
                case ScaleMeasureValue.IntEmi:
                    return "Int Emission";
                case ScaleMeasureValue.Flop:
                    return "Flop";
                case ScaleMeasureValue.DFlop:
                    return "dFlop";
                default:
                    // Members with no case, such as Dz, return null here instead of throwing.
                    return null;
            }
        }
    }
}
