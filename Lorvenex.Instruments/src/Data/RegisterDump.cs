/*
 * Holds fifteen unsigned 32-bit values that anyone can read but only code in this assembly can
 * set. The class has no logic, so whatever fills it decides what the values mean.
 */
namespace Lorvenex.Data
{
    public class RegisterDump
    {
        public uint R0 { get; internal set; }
        public uint R1 { get; internal set; }
        public uint R2 { get; internal set; }
        public uint R3 { get; internal set; }
        public uint LR { get; internal set; }
        public uint PC { get; internal set; }
        public uint PSR { get; internal set; }
        public uint BFAR { get; internal set; }
        public uint CFSR { get; internal set; }
        public uint HFSR { get; internal set; }
        public uint DFSR { get; internal set; }
        public uint AFSR { get; internal set; }
        public uint SCB_SHCSR { get; internal set; }
        public uint MFAR { get; internal set; }
        public uint LR_EXC_RETURN { get; internal set; }
    }
}
