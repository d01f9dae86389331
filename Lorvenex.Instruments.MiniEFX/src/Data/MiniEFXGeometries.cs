using System.Collections.Generic;
using Lorvenex.Data;
using System.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
    /// <summary>
    /// A reduced list of geometries for the miniEFX.
    /// </summary>
    public class MiniEFXGeometries
    {
        /// <summary>
        /// Internal field only. Use property Geometries instead.
        /// </summary>
        private static IEnumerable<Geometry> geometries;

        /// <summary>
        /// Gets a static Geometry object representing Geometry15.
        /// </summary>
        public static Geometry Geometry15 { get { return Lorvenex.Data.Geometries.Geometry15; } }
        
        /// <summary>
        /// Gets a static Geometry object representing Geometry45.
        /// </summary>
        public static Geometry Geometry45 { get { return Lorvenex.Data.Geometries.Geometry45; } }
        
        /// <summary>
        /// Gets a static Geometry object representing Geometry110.
        /// </summary>
        public static Geometry Geometry110 { get { return Lorvenex.Data.Geometries.Geometry110; } }
        /// <summary>
        /// A reduced list of geometries for the miniEFX.
        /// </summary>
        public static IEnumerable<Geometry> Geometries
        {
            // Filled once from the three static geometries by reflection and then reused.
            get
            {
                // The null check is not locked, so concurrent first reads may build the list twice
                // with the same contents.
                if (geometries == null)
                    geometries = EnumOperations.GetEnumItems<MiniEFXGeometries, Geometry>().ToList();

                return geometries;
            }
        }
    }
}
