/*
 * Describes command 111, which takes a StandardInfo argument and returns a Standard. The argument
 * travels as a parameter collection built and read through the GetStandardInfosDescription
 * helpers, and the result passes through unchanged in both directions.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetStandardDescription : ClassicCommandDescription<Standard, Standard, StandardInfo>
    {
        public GetStandardDescription() : base(111, "GetStandard") { }

        public override Standard ParseResult(InstrumentCommand command, Standard data)
        {
            return data;
        }

        /// <summary>
        /// The argument becomes the only item of the parameter collection, and it is named
        /// "StandardInfo" by WriteStandardInfo.
        /// </summary>
        public override ParameterCollection GetParameterCollection(StandardInfo argument)
        {
            var parameterCollection = new ParameterCollection();

            parameterCollection.Items.Add(GetStandardInfosDescription.WriteStandardInfo(argument));

            return parameterCollection;
        }

        public override StandardInfo ParseParameterCollection(ParameterCollection parameters)
        {
            // Looks up the same "StandardInfo" name that GetParameterCollection writes, so the two
            // methods round-trip an argument.
            var standardInfos = parameters.GetItem<DataValueCollection>("StandardInfo");

            return GetStandardInfosDescription.ReadStandardInfo(standardInfos);
        }

        protected override Standard GetResultData(Standard result)
        {
            return result;
        }
    }
}
