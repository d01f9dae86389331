// Stand-in for Mono.Reflection's Disassembler (the package is not served here): reads a method's IL
// bytes, decodes them with the System.Reflection.Emit.OpCodes table and resolves token operands
// through the method's module in the method's generic context.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Mono.Reflection
{
    public static class Disassembler
    {
        private static readonly OpCode[] oneByteOpCodes = new OpCode[0x100];
        private static readonly OpCode[] twoByteOpCodes = new OpCode[0x100];

        static Disassembler()
        {
            foreach (var field in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetValue(null) is OpCode opCode)
                {
                    var value = (ushort)opCode.Value;
                    if (opCode.Size == 1)
                        oneByteOpCodes[value] = opCode;
                    else
                        twoByteOpCodes[value & 0xff] = opCode;
                }
            }
        }

        /// <summary>
        /// Decodes the IL of <paramref name="method"/> into its instructions, in order.
        /// </summary>
        /// <exception cref="ArgumentException">The method has no IL body (abstract, extern, runtime-implemented).</exception>
        public static IList<Instruction> GetInstructions(this MethodBase method)
        {
            if (method == null)
                throw new ArgumentNullException(nameof(method));
            var il = method.GetMethodBody()?.GetILAsByteArray();
            if (il == null)
                throw new ArgumentException($"Method '{method}' has no IL body.", nameof(method));

            var typeArguments = method.DeclaringType != null && method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null;
            var methodArguments = method.IsGenericMethod ? method.GetGenericArguments() : null;
            var module = method.Module;

            var instructions = new List<Instruction>();
            var branches = new List<(Instruction Instruction, int[] Targets)>();
            var position = 0;
            while (position < il.Length)
            {
                var offset = position;
                OpCode opCode;
                var code = il[position++];
                if (code == 0xfe)
                {
                    if (position >= il.Length)
                        throw new BadImageFormatException($"Truncated two-byte opcode at IL_{offset:x4} in '{method}'.");
                    opCode = twoByteOpCodes[il[position++]];
                }
                else
                {
                    opCode = oneByteOpCodes[code];
                }
                if (opCode.Size == 0)
                    throw new BadImageFormatException($"Unknown opcode at IL_{offset:x4} in '{method}'.");

                var instruction = new Instruction(offset, opCode);
                switch (opCode.OperandType)
                {
                    case OperandType.InlineNone:
                        break;
                    case OperandType.ShortInlineBrTarget:
                        {
                            var delta = (sbyte)il[position++];
                            branches.Add((instruction, new[] { position + delta }));
                            break;
                        }
                    case OperandType.InlineBrTarget:
                        {
                            var delta = ReadInt32(il, ref position);
                            branches.Add((instruction, new[] { position + delta }));
                            break;
                        }
                    case OperandType.InlineSwitch:
                        {
                            var count = ReadInt32(il, ref position);
                            var deltas = new int[count];
                            for (var i = 0; i < count; i++)
                                deltas[i] = ReadInt32(il, ref position);
                            // Switch targets are relative to the end of the whole instruction.
                            for (var i = 0; i < count; i++)
                                deltas[i] += position;
                            branches.Add((instruction, deltas));
                            break;
                        }
                    case OperandType.ShortInlineI:
                        instruction.Operand = opCode == OpCodes.Ldc_I4_S ? (object)(sbyte)il[position] : il[position];
                        position++;
                        break;
                    case OperandType.ShortInlineVar:
                        // Local and argument operands stay raw indices here, a byte here and a
                        // ushort for InlineVar, whereas Mono.Reflection resolves them to the
                        // LocalVariableInfo or ParameterInfo they name.
                        instruction.Operand = il[position++];
                        break;
                    case OperandType.InlineVar:
                        instruction.Operand = BinaryPrimitives.ReadUInt16LittleEndian(il.AsSpan(position));
                        position += 2;
                        break;
                    case OperandType.InlineI:
                        instruction.Operand = ReadInt32(il, ref position);
                        break;
                    case OperandType.InlineI8:
                        instruction.Operand = BinaryPrimitives.ReadInt64LittleEndian(il.AsSpan(position));
                        position += 8;
                        break;
                    case OperandType.ShortInlineR:
                        instruction.Operand = BinaryPrimitives.ReadSingleLittleEndian(il.AsSpan(position));
                        position += 4;
                        break;
                    case OperandType.InlineR:
                        instruction.Operand = BinaryPrimitives.ReadDoubleLittleEndian(il.AsSpan(position));
                        position += 8;
                        break;
                    case OperandType.InlineString:
                        instruction.Operand = module.ResolveString(ReadInt32(il, ref position));
                        break;
                    case OperandType.InlineMethod:
                        instruction.Operand = module.ResolveMethod(ReadInt32(il, ref position), typeArguments, methodArguments);
                        break;
                    case OperandType.InlineField:
                        instruction.Operand = module.ResolveField(ReadInt32(il, ref position), typeArguments, methodArguments);
                        break;
                    case OperandType.InlineType:
                        instruction.Operand = module.ResolveType(ReadInt32(il, ref position), typeArguments, methodArguments);
                        break;
                    case OperandType.InlineTok:
                        instruction.Operand = module.ResolveMember(ReadInt32(il, ref position), typeArguments, methodArguments);
                        break;
                    case OperandType.InlineSig:
                        instruction.Operand = module.ResolveSignature(ReadInt32(il, ref position));
                        break;
                    default:
                        throw new BadImageFormatException($"Unsupported operand type {opCode.OperandType} at IL_{offset:x4} in '{method}'.");
                }
                // Instructions are added without being linked to one another, because this stub's
                // Instruction has no Previous, Next or Size, unlike Mono.Reflection's Instruction,
                // which fills them in.
                instructions.Add(instruction);
            }

            // Branch operands point at the instruction that starts at the target offset.
            if (branches.Count > 0)
            {
                var byOffset = new Dictionary<int, Instruction>(instructions.Count);
                foreach (var instruction in instructions)
                    byOffset[instruction.Offset] = instruction;
                foreach (var (instruction, targets) in branches)
                {
                    var resolved = Array.ConvertAll(targets, t => byOffset.TryGetValue(t, out var target) ? target : throw new BadImageFormatException($"Branch at IL_{instruction.Offset:x4} in '{method}' targets no instruction."));
                    instruction.Operand = instruction.OpCode.OperandType == OperandType.InlineSwitch ? resolved : (object)resolved[0];
                }
            }

            return instructions;
        }

        private static int ReadInt32(byte[] il, ref int position)
        {
            var value = BinaryPrimitives.ReadInt32LittleEndian(il.AsSpan(position));
            position += 4;
            return value;
        }
    }
}
