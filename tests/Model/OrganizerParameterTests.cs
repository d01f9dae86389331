/*
 * Moving a tag onto itself, with either value of the bool flag, must leave Parameter1's tags
 * exactly "a" then "b".
 */
using Lorvenex.Data;
using Lorvenex.Data.Model.Organizers;
using Xunit;

namespace Lorvenex.Tests
{
    public class OrganizerParameterTests
    {
        [Fact]
        public void MoveTagValue_OntoItself_KeepsTheTagsAndTheirOrder()
        {
            var parameter = new OrganizerFascade(new Organizer()).Parameter1;
            parameter.AddTagValue("a");
            parameter.AddTagValue("b");

            parameter.MoveTagValue("b", "b", false);
            parameter.MoveTagValue("a", "a", true);

            Assert.Equal(new[] { "a", "b" }, parameter.TagValues);
        }
    }
}
