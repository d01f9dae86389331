/*
 * Orders ScaleMeasureValue members by a fixed ranking for use with sorts that take an IComparer.
 * The ranking lives in a static table that is filled once, when the type is first used. Compare
 * looks up both values and compares their ranks.
 */
using System.Collections.Generic;
namespace Lorvenex.Data.Common
{
    public class ScaleMeasureValueComparer : IComparer<ScaleMeasureValue>
    {
        private static readonly Dictionary<ScaleMeasureValue, int> sortIndex;

        /// <summary>
        /// Each rank is the insertion position, from 0 for DSE up to 26 for DTTotal, so reordering
        /// these lines changes the sort order. Dictionary.Add throws on a repeated key, which would
        /// make the static constructor fail and leave the type unusable.
        /// </summary>
        static ScaleMeasureValueComparer()
        {
            int index = 0;

            sortIndex = new Dictionary<ScaleMeasureValue, int>();
            sortIndex.Add( ScaleMeasureValue.DSE, index++ );
            sortIndex.Add( ScaleMeasureValue.DeTotal, index++ );
            sortIndex.Add( ScaleMeasureValue.DeMean, index++ );
            sortIndex.Add( ScaleMeasureValue.DE, index++ );
            sortIndex.Add( ScaleMeasureValue.Xvalue, index++ );
            sortIndex.Add( ScaleMeasureValue.DL, index++ );
            sortIndex.Add( ScaleMeasureValue.Flop, index++ );
            sortIndex.Add( ScaleMeasureValue.DFlop, index++ );
            sortIndex.Add( ScaleMeasureValue.DA, index++ );
            sortIndex.Add( ScaleMeasureValue.DB, index++ );
            sortIndex.Add( ScaleMeasureValue.DC, index++ );
            sortIndex.Add( ScaleMeasureValue.DH, index++ );
            sortIndex.Add( ScaleMeasureValue.L, index++ );
            sortIndex.Add( ScaleMeasureValue.A, index++ );
            sortIndex.Add( ScaleMeasureValue.B, index++ );
            sortIndex.Add( ScaleMeasureValue.C, index++ );
            sortIndex.Add( ScaleMeasureValue.H, index++ );
            sortIndex.Add( ScaleMeasureValue.DsTotal, index++ );
            sortIndex.Add( ScaleMeasureValue.DS, index++ );
            sortIndex.Add( ScaleMeasureValue.DSi, index++ );
            sortIndex.Add( ScaleMeasureValue.DSa, index++ );
            sortIndex.Add( ScaleMeasureValue.Si, index++ );
            sortIndex.Add( ScaleMeasureValue.Sa, index++ );
            sortIndex.Add( ScaleMeasureValue.DG, index++ );
            sortIndex.Add( ScaleMeasureValue.G, index++ );
            sortIndex.Add( ScaleMeasureValue.AG, index++ );
            sortIndex.Add( ScaleMeasureValue.DTTotal, index++ );
        }

        public int Compare( ScaleMeasureValue x, ScaleMeasureValue y )
        {
            int xIndex, yIndex;

            // Example: DE has rank 3 and DL has rank 5, so the result is negative and DE sorts
            // first. If either value is missing from the table, such as X or IntEmi, the method
            // returns 0 and treats the pair as equal.
            if ( sortIndex.TryGetValue( x, out xIndex ) && sortIndex.TryGetValue( y, out yIndex ) )
            {
                return xIndex.CompareTo( yIndex );
            }

            return 0;
        }
    }
}
