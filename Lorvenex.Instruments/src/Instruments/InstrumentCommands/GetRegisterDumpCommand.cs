/*
 * Reads a register dump with command 15. Each 32-bit register arrives as two Int32 items, a high
 * half whose name ends in _H and a low half whose name ends in _L. HandleResultReturn joins every
 * pair into one value on a RegisterDump.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetRegisterDumpCommand : InstrumentXmlCommand<RegisterDump, DataValueInt32Collection>
    {
        public GetRegisterDumpCommand(Instrument instrument) : base(instrument, 15, "GetRegisterDump")
        {
        }

        public RegisterDump Run()
        {
            return DoRun();
        }

        protected override RegisterDump HandleResultReturn(DataValueInt32Collection items)
        {
            var dump = new RegisterDump();
            // Joined as (high << 16) | low; for example AFSR_H = 0x0001 and AFSR_L = 0x8000 give
            // 0x00018000. Each half must fit in 16 bits, since a low half above 0xFFFF would spill
            // into the high bits and high bits above bit 15 shift out.
            dump.AFSR = (items.GetValueUInt32WithCheck(this, "AFSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "AFSR_L"));
            dump.BFAR = (items.GetValueUInt32WithCheck(this, "BFAR_H") << 16) | (items.GetValueUInt32WithCheck(this, "BFAR_L"));
            dump.CFSR = (items.GetValueUInt32WithCheck(this, "CFSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "CFSR_L"));
            dump.DFSR = (items.GetValueUInt32WithCheck(this, "DFSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "DFSR_L"));
            dump.HFSR = (items.GetValueUInt32WithCheck(this, "HFSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "HFSR_L"));
            dump.LR = (items.GetValueUInt32WithCheck(this, "LR_H") << 16) | (items.GetValueUInt32WithCheck(this, "LR_L"));
            dump.PC = (items.GetValueUInt32WithCheck(this, "PC_H") << 16) | (items.GetValueUInt32WithCheck(this, "PC_L"));
            dump.PSR = (items.GetValueUInt32WithCheck(this, "PSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "PSR_L"));
            dump.R0 = (items.GetValueUInt32WithCheck(this, "R0_H") << 16) | (items.GetValueUInt32WithCheck(this, "R0_L"));
            dump.R1 = (items.GetValueUInt32WithCheck(this, "R1_H") << 16) | (items.GetValueUInt32WithCheck(this, "R1_L"));
            dump.R2 = (items.GetValueUInt32WithCheck(this, "R2_H") << 16) | (items.GetValueUInt32WithCheck(this, "R2_L"));
            dump.R3 = (items.GetValueUInt32WithCheck(this, "R3_H") << 16) | (items.GetValueUInt32WithCheck(this, "R3_L"));
            dump.SCB_SHCSR = (items.GetValueUInt32WithCheck(this, "SCB_SHCSR_H") << 16) | (items.GetValueUInt32WithCheck(this, "SCB_SHCSR_L"));
            dump.MFAR = (items.GetValueUInt32WithCheck(this, "MFAR_H", 0) << 16) | (items.GetValueUInt32WithCheck(this, "MFAR_L", 0));
            dump.LR_EXC_RETURN = (items.GetValueUInt32WithCheck(this, "LR_EXC_RETURN_H", 0) << 16) | (items.GetValueUInt32WithCheck(this, "LR_EXC_RETURN_L", 0));

            return dump;
        }
    }
}
