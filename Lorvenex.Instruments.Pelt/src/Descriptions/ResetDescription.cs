/*
 * Describes the Reset command, which takes no arguments and uses command id 160.
 */
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class ResetDescription : ClassicCommandDescription
    {
        public ResetDescription() : base(160, "Reset")
        { }
    }
}
