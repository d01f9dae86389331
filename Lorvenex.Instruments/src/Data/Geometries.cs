/*
 * Provides six shared Geometry instances named "15", "25", "45", "75", "105" and "110". The static
 * constructor creates them once, on first use of the class. The setters are private, so each
 * property keeps its one instance.
 */
namespace Lorvenex.Data
{
    public sealed class Geometries
    {
        public static Geometry Geometry15 { get; private set; }
        public static Geometry Geometry25 { get; private set; }
        public static Geometry Geometry45 { get; private set; }
        public static Geometry Geometry75 { get; private set; }
        public static Geometry Geometry105 { get; private set; }
        public static Geometry Geometry110 { get; private set; }

        static Geometries()
        {
            Geometry15 = new Geometry("15");
            Geometry25 = new Geometry("25");
            Geometry45 = new Geometry("45");
            Geometry75 = new Geometry("75");
            Geometry105 = new Geometry("105");
            Geometry110 = new Geometry("110");
        }
    }
}
