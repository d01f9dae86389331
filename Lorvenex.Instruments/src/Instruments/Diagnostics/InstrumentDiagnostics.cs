/*
 * Compares an instrument's implementation with its own description and with its code, and collects
 * each mismatch as an IDefinitionDifference. CompareImplementationWithDescription is the entry
 * point: it appends command differences, then user type differences, then, only if an analyser is
 * given, the code-based checks from CheckImplementationOnly. Both command checks build a throwaway
 * plain Instrument from the same manager and entry and treat what that base instance supports as
 * inherited, so that a difference can be attributed to typeof(Instrument) rather than to the
 * derived class. ValidateCommandWithDescription is a separate check that throws
 * CommandValidationException for the first mismatch it finds in one outgoing command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Diagnostics
{
  /// <summary>
  /// This public class provides the public entry point to the 
  /// diagnostic functionality.
  /// </summary>
  public static class InstrumentDiagnostics
  {
    /// <summary>
    /// This public method implements the <c>Get</c> diagnostics
    /// used by the corrective action proceedure of the same 
    /// name as described in the corresponding DD.
    /// </summary>
    /// <param name="instrument"><see cref="Instrument"/> for the instrument to
    /// be analysed.</param>
    /// <param name="instrumentCodeAnalyser"><see cref="IInstrumentCodeAnalyser"/> 
    /// provides the code parser to help check the instrument implementation.</param>
    /// <returns>A <c>List</c> of <see cref="IDefinitionDifference"/> with the
    /// differences between the intrument implementation and the description
    /// </returns>
    public static List<IDefinitionDifference> CheckImplementationOnly(Instrument instrument, IInstrumentCodeAnalyser instrumentCodeAnalyser)
    {
      var result = new List<IDefinitionDifference>();
      // The copy is exactly of type Instrument, so its command lists and analysed methods show
      // what the base class provides; it is disposed when the method returns.
      using (var instrumentCopy = new Instrument(instrument.InstrumentManager, instrument.InstrumentEntry))
      {
        // Composite commands are included here, unlike in CompareCommandImplementations.
        var commandList = instrument.SupportedXmlCommands.OfType<InstrumentCommand>()
                             .Concat(instrument.SupportedBinaryCommands)
                             .Concat(instrument.SupportedCompositeCommands)
                             .ToList();
        var baseCommandList = instrumentCopy.SupportedXmlCommands.OfType<InstrumentCommand>()
                             .Concat(instrumentCopy.SupportedBinaryCommands)
                             .Concat(instrumentCopy.SupportedCompositeCommands)
                             .ToList();
        // These lists hold the command types the analyser finds used in methods of the real
        // instrument and of the base copy.
        var actualCommandTypes = instrumentCodeAnalyser.GetCommandsUsedInMethods(instrument).ToList();
        var inheritedCommandTypes = instrumentCodeAnalyser.GetCommandsUsedInMethods(instrumentCopy).ToList();
        foreach (var command in commandList)
        {
          // A command counts as inherited when the base copy supports a command of the same
          // runtime type.
          var isBase = baseCommandList.Any(c => c.GetType() == command.GetType());
          // A supported command that no method uses is reported against Instrument if inherited,
          // otherwise against the derived type.
          if (!actualCommandTypes.Contains(command.GetType()))
          {
            result.Add(new CommandDefinitionDifference(command.Name, command.CommandId, DifferenceType.MissingCommandMethodImplementation, isBase ? typeof(Instrument) : instrument.GetType()));
          }
          else if (isBase && !inheritedCommandTypes.Contains(command.GetType()))
          {
            // The command is inherited and used by the derived instrument's methods, but not by
            // any base method, so its method sits in the derived class.
            result.Add(new CommandDefinitionDifference(command.Name, command.CommandId, DifferenceType.CommandMethodImplementationInWrongClass, instrument.GetType()));
          }
        }
        // Second pass, the reverse direction: command types used in code but absent from every
        // supported list.
        foreach (var commandType in actualCommandTypes)
        {
          if (commandList.All(c => c.GetType() != commandType))
          {
            // The instance exists only to read Name and CommandId, which needs a constructor
            // taking the instrument; if there is none, Activator throws.
            var additionalCommand = (InstrumentCommand)Activator.CreateInstance(commandType, instrument);
            result.Add(new CommandDefinitionDifference(additionalCommand.Name, additionalCommand.CommandId, DifferenceType.MissingSupportedCommandEntry, inheritedCommandTypes.Contains(commandType) ? typeof(Instrument) : instrument.GetType()));
          }
        }
        return result;
      }
    }
    /// <summary>
    /// This public method implements the <c>Get</c> diagnostics
    /// used by the corrective action proceedure of the same 
    /// name as described in the corresponding DD.
    /// </summary>
    /// <param name="instrument"><see cref="Instrument"/> for the instrument to
    /// be analysed.</param>
    /// <param name="instrumentCodeAnalyser"><see cref="IInstrumentCodeAnalyser"/> 
    /// can optionally provide the code parser to help check the instrument implementation. This is only needed if you want to compare the Instrument's
    /// code execution against its description</param>
    /// <param name="ignoreTypes">a list of types that should be ignored. This allows Instrument specific exceptions to be excluded</param>
    /// <returns>A <c>List</c> of <see cref="IDefinitionDifference"/> with the
    /// differences between the intrument implementation and the description
    /// </returns>
    public static List<IDefinitionDifference> CompareImplementationWithDescription(Instrument instrument, IInstrumentCodeAnalyser instrumentCodeAnalyser = null, string[] ignoreTypes = null)
    {
      // The user type differences are appended after the command differences, so the command
      // entries come first in the result.
      var diff = CompareCommandImplementations(instrument);
      diff.AddRange(CompareUserTypeImplementation(instrument, ignoreTypes));

      // Only perform the following if an analyser is provided as it can take significant time to parse the code
      if (instrumentCodeAnalyser != null)
      {
        diff.AddRange(CheckImplementationOnly(instrument, instrumentCodeAnalyser));
      }
      return diff;
    }

    /// <summary>
    /// Checks fail in order: unknown id, name mismatch, then payload. When the description has
    /// Data, its Parameters are not checked; parameters are checked only when Data is null.
    /// </summary>
    internal static void ValidateCommandWithDescription(Lorvenex.Data.Communication.DataCommand command, Instrument instrument, InstrumentXmlCommand instrumentXmlCommand)
    {
      var commandDescription = instrument.GetCommandDescription(command.Id.Value);
      if (commandDescription == null)
      {
        throw new CommandValidationException("Instrument does not support command " + command.Id.Value);
      }
      if (commandDescription.DataCommand.Name != command.Name)
      {
        throw new CommandValidationException("Command names " + commandDescription.DataCommand.Name + " and " + command.Name + " do not match");
      }
      if (commandDescription.DataCommand.Data != null)
      {
        if (command.Data == null)
        {
          throw new CommandValidationException("Instrument takes a data value of " + commandDescription.DataCommand.Data.Name + " but none were given.");
        }
      }
      else if (commandDescription.DataCommand.Parameters != null)
      {
        if (command.Parameters == null)
        {
          throw new CommandValidationException("Instrument takes parameters but none were given.");
        }
        // Only the description's parameters are walked, so a parameter the command carries but the
        // description lacks is not rejected here.
        ValidateParameterMatch(commandDescription.DataCommand.Parameters.Items, command.Parameters.Items, instrumentXmlCommand.OptionalParameters.ToList());
      }
      else if (command.Data != null || command.Parameters != null)
      {
        // Reached only when the description declares neither Data nor Parameters.
        throw new CommandValidationException("Instrument does not take any data or parameters for the command but the command was called with some.");
      }
    }

    /// <summary>
    /// Matching is by Name and then by exact runtime type. For example, a described parameter
    /// "Speed" that is missing passes only if "Speed" is in optionalParameters; if present with a
    /// different DataValueBase subclass, it throws.
    /// </summary>
    private static void ValidateParameterMatch(ICollection<Lorvenex.Data.DataValueBase> descriptionParameters, ICollection<Lorvenex.Data.DataValueBase> commandParameters, List<string> optionalParameters)
    {
      foreach (var parameter in descriptionParameters)
      {
        var match = commandParameters.FirstOrDefault(p => p.Name == parameter.Name);
        if (match == null && !optionalParameters.Contains(parameter.Name))
        {
          throw new CommandValidationException("Instrument takes a " + parameter.Name + " parameter which was not provided and not optional.");
        }
        if (match != null && match.GetType() != parameter.GetType())
        {
          throw new CommandValidationException(string.Format("Instrument expects a different type for the {0} parameter, was {1} not {2}", parameter.Name, match?.GetType(), parameter.GetType()));
        }
      }

    }

    /// <summary>
    /// Compares user types collected from the description with instrument.UserTypes. Four names are
    /// excluded from both sides, as is every name in ignoreTypes.
    /// </summary>
    private static List<IDefinitionDifference> CompareUserTypeImplementation(Instrument instrument, string[] ignoreTypes)
    {
      var result = new List<IDefinitionDifference>();
      var deviceUserTypeList = GetInstrumentTypeList(instrument).Where(i => i.Name != "SystemState" && i.Name != "SystemSubstate" && i.Name != "ConfigFileName" && i.Name != "TimeZone").ToList();
      var instrumentUserTypeList = instrument.UserTypes.Types.Where(i => i.Name != "SystemState" && i.Name != "SystemSubstate" && i.Name != "ConfigFileName" && i.Name != "TimeZone").ToList();
      if (ignoreTypes != null)
      {
        foreach (var type in ignoreTypes)
        {
          deviceUserTypeList.RemoveAll(i => i.Name == type);
          instrumentUserTypeList.RemoveAll(i => i.Name == type);
        }
      }

      foreach (var type in deviceUserTypeList)
      {
        // SingleOrDefault throws if the instrument list holds two types with this name.
        var instrumentType = instrumentUserTypeList.SingleOrDefault(d => d.Name == type.Name);
        if (instrumentType == null)
        {
          result.Add(new UserTypeDefinitionDifference(type.Name, DifferenceType.MissingUserTypeImplementation, instrument.GetType()));
        }
        else
        {
          foreach (var value in type.Values)
          {
            // Values are matched by their Value string. For example, description values {A,B} and
            // instrument values {B,C} give MissingUserTypeMember for A and
            // ImplementationOfUnuspportedUserType for C.
            if (instrumentType.Values.FirstOrDefault(v => v.Value == value.Value) == null)
            {
              result.Add(new UserTypeDefinitionDifference(type.Name, DifferenceType.MissingUserTypeMember, instrument.GetType())
              { UserTypeMemberName = value.Value });
            }
          }
          foreach (var instrumentValue in instrumentType.Values.Where(mv => type.Values.All(tv => tv.Value != mv.Value)))
          {
            result.Add(new UserTypeDefinitionDifference(type.Name, DifferenceType.ImplementationOfUnuspportedUserType, instrument.GetType())
            { UserTypeMemberName = instrumentValue.Value });
          }
        }
      }
      // Instrument types whose name appears nowhere in the description are reported without a
      // member name; SingleOrDefault throws here if the description list holds duplicate names.
      foreach (var type in instrumentUserTypeList)
      {
        if (deviceUserTypeList.SingleOrDefault(d => d.Name == type.Name) == null)
        {
          result.Add(new UserTypeDefinitionDifference(type.Name, DifferenceType.ImplementationOfUnuspportedUserType, instrument.GetType()));
        }
      }
      return result;

    }

    private static List<Lorvenex.Data.UserType> GetInstrumentTypeList(Instrument instrument)
    {
      // Walks every command from GetCommandList(false), which CompareCommandImplementations treats
      // as the non-binary list, skipping id 6. It gathers the UserTypeCollection items of each
      // command's description. GroupBy keeps the first type per name, so a type declared by two
      // commands appears once.
      return instrument
        .GetCommandList(false).Where(c => c.Id.Value != 6).SelectMany(
        (c) => instrument.GetCommandDescription(c.Id.Value).DataCommand.Items.OfType<Lorvenex.Data.UserTypeCollection>()).SelectMany(
        (u) => u.Types).GroupBy(c => c.Name).Select(g => g.First()).ToList();
    }

    private static List<IDefinitionDifference> CompareCommandImplementations(Instrument instrument)
    {
      using (var instrumentCopy = new Instrument(instrument.InstrumentManager, instrument.InstrumentEntry))
      {
        var result = new List<IDefinitionDifference>();
        // Each described command is tagged with the list it came from: false for
        // GetCommandList(false), true for GetCommandList(true).
        var deviceCommands = instrument.GetCommandList(false).Select(c => new DataCommandDescription(c, false)).Concat(instrument.GetCommandList(true).Select(c => new DataCommandDescription(c, true))).ToList();
        // Binary commands with id 14 are left out of both implemented lists, and composite
        // commands are not compared here.
        var instrumentCommands = instrument.SupportedXmlCommands.Cast<InstrumentCommand>().Concat(instrument.SupportedBinaryCommands.Where(c => c.CommandId != 14)).ToList();
        var instrumentBaseCommands = instrumentCopy.SupportedXmlCommands.Cast<InstrumentCommand>().Concat(instrumentCopy.SupportedBinaryCommands.Where(c => c.CommandId != 14)).ToList();

        CompareCommands(instrument, deviceCommands, instrumentCommands, instrumentBaseCommands, result);
        return result;
      }
    }

    /// <summary>
    /// Matches commands by id in both directions and appends the differences to result.
    /// </summary>
    private static void CompareCommands(Instrument instrument, List<DataCommandDescription> deviceCommands, IList<InstrumentCommand> implementedCommands, IList<InstrumentCommand> implementedBaseCommands,
      List<IDefinitionDifference> result)
    {
      foreach (var deviceCommand in deviceCommands)
      {
        // The first implemented command with the id wins. The checks below are an if/else chain,
        // so each described command yields at most one difference; a name mismatch hides a
        // binary/XML kind mismatch.
        var implementedCommand = implementedCommands.FirstOrDefault(i => i.CommandId == deviceCommand.Command.Id.Value);
        if (implementedCommand == null)
        {
          result.Add(new CommandDefinitionDifference(deviceCommand.Command.Name, deviceCommand.Command.Id.Value, DifferenceType.MissingCommandImplementation, instrument.GetType()));
        }
        else if (implementedCommand.Name != deviceCommand.Command.Name)
        {
          // Only a name mismatch is attributed to Instrument when the command type is inherited;
          // the kind mismatches are always attributed to the derived type.
          var isBase = implementedBaseCommands.Any(b => b.GetType() == implementedCommand.GetType());
          result.Add(new CommandDefinitionDifference(deviceCommand.Command.Name, deviceCommand.Command.Id.Value, DifferenceType.DifferentCommandName, isBase ? typeof(Instrument) : instrument.GetType(), implementedCommand.Name));
        }
        else if (implementedCommand is InstrumentBinaryCommand && !deviceCommand.IsBinary)
        {
          result.Add(new CommandDefinitionDifference(deviceCommand.Command.Name, deviceCommand.Command.Id.Value, DifferenceType.BinaryImplementationForXmlCommand, instrument.GetType()));
        }
        else if (implementedCommand is InstrumentXmlCommand && deviceCommand.IsBinary)
        {
          result.Add(new CommandDefinitionDifference(deviceCommand.Command.Name, deviceCommand.Command.Id.Value, DifferenceType.XmlImplementationForBinaryCommand, instrument.GetType()));
        }
      }
      // Reverse pass: an implemented command whose id is absent from both described lists is
      // reported as unsupported.
      foreach (var implementedCommand in implementedCommands)
      {
        if (deviceCommands.FirstOrDefault(c => c.Command.Id.Value == implementedCommand.CommandId) == null)
        {
          var isBase = implementedBaseCommands.Any(b => b.GetType() == implementedCommand.GetType());
          result.Add(new CommandDefinitionDifference(implementedCommand.Name, implementedCommand.CommandId, DifferenceType.ImplementationOfUnsupportedCommand, isBase ? typeof(Instrument) : instrument.GetType()));
        }
      }
    }

    /// <summary>
    /// Pairs a described command with whether it came from the binary list, which CompareCommands
    /// needs for the XML/binary checks.
    /// </summary>
    private class DataCommandDescription
    {
      internal Lorvenex.Data.Communication.DataCommand Command { get; }
      internal bool IsBinary { get; }
      public DataCommandDescription(Lorvenex.Data.Communication.DataCommand command, bool isBinary)
      {
        Command = command;
        IsBinary = isBinary;
      }
    }
  }
}
