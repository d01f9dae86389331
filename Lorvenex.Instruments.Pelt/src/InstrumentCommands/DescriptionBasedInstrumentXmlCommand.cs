/*
 * Four base classes turn a command description into an executable XML instrument command. Each
 * constructor takes the command id and name from the description and stores the description, so a
 * subclass only has to supply an instrument and a description object. The variants cover: no
 * argument and no result, a result without an argument, a result with an argument, and an argument
 * without a result. Where an argument exists, Run asks the description for a parameter collection
 * and passes its items to DoRun as an array. Where a result exists, HandleResultReturn hands the
 * raw data to the description's ParseResult.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    /// <summary>
    /// Variant with neither an argument nor a result; Run calls DoRun without parameters.
    /// </summary>
    public class DescriptionBasedInstrumentXmlCommand
        : InstrumentXmlExecuteCommand
    {
        #region Constructors

        protected DescriptionBasedInstrumentXmlCommand(Instrument instrument, ClassicCommandDescription description)
            : base(instrument, description.CommandId, description.Name)
        {
            Description = description;
        }

        #endregion

        protected ClassicCommandDescription Description { get; }

        #region Public members

        public virtual void Run()
        {
            DoRun();
        }

        #endregion
    }

    /// <summary>
    /// Variant for commands that return a value but take no argument; TCommandResult is the raw
    /// data type that the description parses into TReturn.
    /// </summary>
    public abstract class DescriptionBasedInstrumentXmlCommand<TReturn, TCommandResult>
        : InstrumentXmlCommand<TReturn, TCommandResult>
        where TCommandResult : DataValueBase
    {
        #region Constructors

        protected DescriptionBasedInstrumentXmlCommand(Instrument instrument, ClassicCommandDescription<TReturn, TCommandResult> description)
            : base(instrument, description.CommandId, description.Name)
        {
            Description = description;
        }

        #endregion

        protected ClassicCommandDescription<TReturn, TCommandResult> Description { get; }

        #region Public members

        public virtual TReturn Run()
        {
            return DoRun();
        }

        #endregion

        protected override TReturn HandleResultReturn(TCommandResult result)
        {
            return Description.ParseResult(this, result);
        }
    }

    public abstract class DescriptionBasedInstrumentXmlCommand<TReturn, TCommandResult, TArgument>
        : InstrumentXmlCommand<TReturn, TCommandResult, TArgument>
        where TCommandResult : DataValueBase
    {
        #region Constructors

        protected DescriptionBasedInstrumentXmlCommand(Instrument instrument, ClassicCommandDescription<TReturn, TCommandResult, TArgument> description)
            : base(instrument, description.CommandId, description.Name)
        {
            Description = description;
        }

        #endregion

        protected ClassicCommandDescription<TReturn, TCommandResult, TArgument> Description { get; }

        #region Public members

        public virtual TReturn Run(TArgument argument)
        {
            // The argument is passed twice: once as itself, and once converted by the description
            // into the parameter values sent with the command.
            return DoRun(argument, Description.GetParameterCollection(argument).Items.ToArray<DataValueBase>());
        }

        #endregion

        protected override TReturn HandleResultReturn(TCommandResult result, TArgument args)
        {
            // The argument parameter is ignored; only the raw result reaches the description.
            return Description.ParseResult(this, result);
        }

        /// <summary>
        /// Converts an untyped command result. Null stays null; otherwise result.Data is cast to
        /// TCommandResult, which throws InvalidCastException if it holds another type. The argument
        /// is not known here, so default(TArgument) is passed in; HandleResultReturn above does not
        /// read it.
        /// </summary>
        public override object InternalConvertResult(DataCommandResult result)
        {
            if (result == null)
            {
                return null;
            }

            return HandleResultReturn((TCommandResult)result.Data, default(TArgument));
        }
    }

    /// <summary>
    /// Variant that takes an argument but returns nothing; the delete, set and firmware commands
    /// build on it.
    /// </summary>
    public class DescriptionBasedInstrumentXmlCommand<TArgument>
        : InstrumentXmlExecuteCommand
    {
        #region Constructors

        protected DescriptionBasedInstrumentXmlCommand(Instrument instrument, ClassicCommandDescription<TArgument> description)
            : base(instrument, description.CommandId, description.Name)
        {
            Description = description;
        }

        #endregion

        protected ClassicCommandDescription<TArgument> Description { get; }

        #region Public members

        public virtual void Run(TArgument argument)
        {
            DoRun(Description.GetParameterCollection(argument).Items.ToArray<DataValueBase>());
        }

        #endregion
    }
}
