/*
 * Four abstract bases fit a typed command description into the Pelt command pipeline, one for each
 * shape: argument and result, result only, argument only, and neither. Each takes its CommandId
 * and Name from the description and forwards GetCommandDescription to it. Each also overrides the
 * DataCommand-based RunNative so that it parses command.Parameters through the description where
 * an argument exists, calls the subclass's typed RunNative, and wraps the outcome in a
 * DataCommandResult. A null description throws in the constructor.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// TCommandResult must derive from DataValueBase, but it only shapes the Description type here;
    /// the result object itself is built by the description.
    /// </summary>
    internal abstract class DescriptionBasedPeltInstrumentCommand<TReturn, TCommandResult, TArgument> : PeltInstrumentCommand where TCommandResult: DataValueBase
    {
        public ClassicCommandDescription<TReturn, TCommandResult, TArgument> Description { get; }
        /// <summary>
        /// Subclasses implement only this typed overload; the DataCommand overload below, which
        /// overrides PeltInstrumentCommand, calls it.
        /// </summary>
        protected abstract TReturn RunNative(NativePeltInstrument instrument, InstrumentEntry entry, TArgument argument);

        protected DescriptionBasedPeltInstrumentCommand(ClassicCommandDescription<TReturn, TCommandResult, TArgument> description) : base(description.CommandId, description.Name)
        {
            this.Description = description;
        }

        public override DataValueCollection GetCommandDescription()
        {
            return Description.GetCommandDescription();
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // The order is fixed: parse the parameters, run on the instrument, then fill the
            // result. A parsing exception therefore stops before anything reaches the instrument,
            // and whatever FillDataCommandResult returns is passed back unchanged.
            return Description.FillDataCommandResult(RunNative(instrument, entry, Description.ParseParameterCollection(command.Parameters)));
        }
    }

    internal abstract class DescriptionBasedPeltInstrumentCommand<TReturn, TCommandResult> : PeltInstrumentCommand where TCommandResult : DataValueBase
    {
        public ClassicCommandDescription<TReturn, TCommandResult> Description { get; }
        protected abstract TReturn RunNative(NativePeltInstrument instrument, InstrumentEntry entry);

        protected DescriptionBasedPeltInstrumentCommand(ClassicCommandDescription<TReturn, TCommandResult> description) : base(description.CommandId, description.Name)
        {
            this.Description = description;
        }

        public override DataValueCollection GetCommandDescription()
        {
            return Description.GetCommandDescription();
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // Nothing is parsed here, so command.Parameters is ignored; only the typed return
            // value reaches FillDataCommandResult.
            return Description.FillDataCommandResult(RunNative(instrument, entry));
        }
    }

    internal abstract class DescriptionBasedPeltInstrumentCommand<TArgument> : PeltInstrumentCommand
    {
        public ClassicCommandDescription<TArgument> Description { get; }
        protected abstract void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, TArgument argument);

        protected DescriptionBasedPeltInstrumentCommand(ClassicCommandDescription<TArgument> description) : base(description.CommandId, description.Name)
        {
            this.Description = description;
        }

        public override DataValueCollection GetCommandDescription()
        {
            return Description.GetCommandDescription();
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // The parsed argument is used only for side effects, and the reply below does not
            // depend on what RunNative did, so every call that completes reports the same OK
            // string tagged with CommandId.
            RunNative(instrument, entry, Description.ParseParameterCollection(command.Parameters));

            // The Description does not have a return value all is handled as side effect so we create a default return value
            return new DataCommandResult(CommandId)
            {
                // add a default return value
                Data = new DataValueString
                {
                    Value = "OK"
                }
            };
        }
    }

    internal abstract class DescriptionBasedPeltInstrumentCommand : PeltInstrumentCommand
    {
        public ClassicCommandDescription Description { get; }
        protected abstract void RunNative(NativePeltInstrument instrument, InstrumentEntry entry);

        protected DescriptionBasedPeltInstrumentCommand(ClassicCommandDescription description) : base(description.CommandId, description.Name)
        {
            this.Description = description;
        }

        public override DataValueCollection GetCommandDescription()
        {
            return Description.GetCommandDescription();
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // The incoming command's parameters are not read. An exception from RunNative
            // propagates; otherwise the caller always gets the fixed OK reply.
            RunNative(instrument, entry);

            // The Description does not have a return value all is handled as side effect so we create a default return value
            return new DataCommandResult(CommandId)
            {
                // add a default return value
                Data = new DataValueString
                {
                    Value = "OK"
                }
            };
        }
    }
}
