/*
 * Adds a check that is true only for the IndividualStandard and Group fascade types and false for
 * every other value.
 */
namespace Lorvenex.Data.Model
{
    public static class StandardFascadeTypeExtensions
    {
        public static bool IsIndividualOrGroup(this StandardFascadeType standardFascadeType)
        {
            return standardFascadeType == StandardFascadeType.IndividualStandard || standardFascadeType == StandardFascadeType.Group;
        }
    }
}
