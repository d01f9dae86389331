// Stand-in for Mono.Reflection's Instruction (the package is not served here): one decoded IL instruction.
using System.Reflection.Emit;

namespace Mono.Reflection
{
    /// <summary>
    /// One IL instruction of a method body. The operand is the resolved member, type, field or
    /// string for token operands, the target <see cref="Instruction"/> for branches (an array of
    /// them for switch), the number for constants and the index for local and argument operands.
    /// </summary>
    public sealed class Instruction
    {
        internal Instruction(int offset, OpCode opCode)
        {
            Offset = offset;
            OpCode = opCode;
        }

        /// <summary>Byte offset of the instruction in the method body.</summary>
        public int Offset { get; }

        public OpCode OpCode { get; }

        public object Operand { get; internal set; }
    }
}
