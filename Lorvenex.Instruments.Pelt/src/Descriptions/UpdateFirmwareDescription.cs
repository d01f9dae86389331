/*
 * Carries a firmware image for command 161 as a Base64 string under "FirmwareFile".
 * GetParameterCollection encodes the bytes and ParseParameterCollection decodes them, so a byte
 * array survives the round trip unchanged.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class UpdateFirmwareDescription : ClassicCommandDescription<byte[]>
    {
        public UpdateFirmwareDescription() : base(161, "UpdateFirmware")
        { }

        #region Overrides of ClassicCommandDescription<byte[]>

        public override ParameterCollection GetParameterCollection(byte[] calibrationSector)
        {
            var parameters = new ParameterCollection();
            parameters.SetValueString("FirmwareFile", Convert.ToBase64String(calibrationSector));

            return parameters;
        }

        public override byte[] ParseParameterCollection(ParameterCollection parameters)
        {
            var value = parameters.GetValueString("FirmwareFile");
            return Convert.FromBase64String(value);
        }

        /// <summary>
        /// Returns an empty byte array as the argument value.
        /// </summary>
        protected override byte[] GetParameterArgument()
        {
            return Array.Empty<byte>();
        }

        #endregion
    }
}
