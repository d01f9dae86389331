/*
 * Uses Mono.Reflection to read the IL of an instrument's public instance methods and collect the
 * return types of calls to methods named GetCommand that return an InstrumentCommand subclass. It
 * then repeats the scan on the declared types of non-null ICommandProvider properties and,
 * recursively, on their nested provider properties, appending everything to one list.
 * IsInstrumentRunMethod uses the same call scan to test for one specific command type.
 */
using Mono.Reflection;
using Lorvenex.Instruments.InstrumentCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class InstrumentCodeAnalyser : IInstrumentCodeAnalyser
    {
        public IEnumerable<Type> GetCommandsUsedInMethods(Instrument instrument)
        {
            // Methods with no body, such as abstract or extern ones, have no IL to read, so they
            // are skipped.
            var commands = instrument.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.GetMethodBody() != null)
                .SelectMany(m => GetAllInstrumentRunMethodCommandType(m.GetInstructions()))
                .Distinct()
                .ToList();

            var commandProviders = instrument.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => typeof(ICommandProvider).IsAssignableFrom(p.PropertyType) && p.GetValue(instrument,null) !=null);
            foreach (var prop in commandProviders)
            {
                GetCommandsUsedInProviderMethods(prop,commands);
            }

            // Provider scans append without removing duplicates, so the list is deduplicated again
            // here.
            return commands.Distinct();            
        }

        /// <summary>
        /// Returns true at the first call or callvirt to a method named GetCommand whose return
        /// type equals the runtime type of implementedCommand. A base type or a subclass of that
        /// type does not count.
        /// </summary>
        public static bool IsInstrumentRunMethod(IList<Instruction> instructions, InstrumentXmlCommand implementedCommand)
        {
            return instructions.Any(i =>
            {
                if (i.OpCode == OpCodes.Call || i.OpCode == OpCodes.Callvirt)
                {
                    if (i.Operand is MethodInfo methodInfo)
                    {
                        // The match is by method name alone, so a GetCommand method declared on
                        // any type is included, not only Instrument's.
                        if (methodInfo.Name == nameof(Instrument.GetCommand))
                            return methodInfo.ReturnType == implementedCommand.GetType();
                    }
                }

                return false;
            });
        }

        private static IEnumerable<Type> GetAllInstrumentRunMethodCommandType(IList<Instruction> instructions)
        {
            return instructions.Where(i =>
            {
                if (i.OpCode == OpCodes.Call || i.OpCode == OpCodes.Callvirt)
                {
                    if (i.Operand is MethodInfo methodInfo)
                    {
                        if (methodInfo.Name == nameof(Instrument.GetCommand))
                            return methodInfo.ReturnType.IsSubclassOf(typeof(InstrumentCommand));
                    }
                }

                return false;
            }).Select(i => ((MethodInfo)i.Operand).ReturnType);
        }

        private static void GetCommandsUsedInProviderMethods(PropertyInfo provider, List<Type> commands)
        {
            var imProviderCommands = provider.PropertyType.GetMethods(BindingFlags.Public|BindingFlags.Instance)
                .Where(m => m.GetMethodBody() != null)
                .SelectMany(m => GetAllInstrumentRunMethodCommandType(m.GetInstructions()));
            
            commands.AddRange(imProviderCommands);
            
            // Nested providers are chosen by declared type alone. Unlike the top level, their
            // values are never read, so null sub-providers are scanned too.
            foreach (var subProvider in provider.PropertyType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                          .Where(p => typeof(ICommandProvider).IsAssignableFrom(p.PropertyType)))
            {
                GetCommandsUsedInProviderMethods(subProvider, commands);
            }
        }
    }
}
