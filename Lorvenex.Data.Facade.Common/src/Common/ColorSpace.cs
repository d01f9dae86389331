/*
 * Enumerates colour space choices, with None as the zero value.
 */
namespace Lorvenex.Data.Common
{
    public enum ColorSpace
    {
        None = 0,
        LabChStar = 1,
        LabCh99 = 2,
        LabHunter = 3,
        LabCh99o = 4,
    }
}
