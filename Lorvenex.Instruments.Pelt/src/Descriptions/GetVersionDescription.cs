/*
 * Describes command 10, named "CCommandGetVersion", as a binary command whose result is a
 * System.Version.
 */
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetVersionDescription : ClassicBinaryCommandDescription<System.Version>
    {
        public GetVersionDescription()
            : base(10, "CCommandGetVersion")
        {
        }
    }
}
