/*
 * A variant that does not follow DataContext, describes every public property and leaves Header to
 * its caller.
 */
using System.Windows;

namespace This.Prototyping
{
    public class SketchControlComplex : SketchControl
    {
        public SketchControlComplex()
        {
            ShouldGenerateForDataContext = false;
            ShouldGenerateLocalProperties = true;
            ShouldGenerateHeader = false;
        }
    }
}
