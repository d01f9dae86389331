using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Base for XML commands with no return value whose result data is cast to TCommandResult.
    /// </summary>
    public abstract class InstrumentXmlExecuteCommand<TCommandResult> : InstrumentXmlCommand
        where TCommandResult : DataValueBase
    {
        protected InstrumentXmlExecuteCommand(Instrument instrument, int commandId, string name)
            : base(instrument, commandId, name)
        {
        }

        /// <summary>
        /// data is passed alongside the parameter items; DoRun passes null for it.
        /// </summary>
        protected void DoRunWithData(DataValueBase data, params DataValueBase[] items)
        {
            DataCommand command = CreateCommmand(data, items);
            DoRunInternal(command);
        }

        protected void DoRun(params DataValueBase[] items)
        {
            DataCommand command = CreateCommmand(null, items);
            DoRunInternal(command);
        }

        /// <summary>
        /// Sealed so derived commands handle the typed result; a result whose Data is not
        /// TCommandResult throws InvalidCastException here.
        /// </summary>
        protected sealed override void HandleResult(DataCommandResult result)
        {
            HandleResult((TCommandResult)result.Data);
        }

        /// <summary>
        /// Handling result data of command.
        /// </summary>
        /// <param name="result">Data of result message of command</param>
        protected virtual void HandleResult(TCommandResult result)
        {
            // can be overridden in derived commands to solve additional issues/conditions
        }

        /// <summary>
        /// Same cast as HandleResult; the typed overload returns false by default.
        /// </summary>
        protected sealed override Boolean HandleError(DataCommandError error, DataCommandResult result)
        {
            return HandleError(error, (TCommandResult)result.Data, result);
        }

        /// <summary>
        /// Handling NOK result data of command, e.g. workarounds of incorrect handling.
        /// </summary>
        /// <param name="result">Data of result message of command</param>
        protected virtual Boolean HandleError(DataCommandError error, TCommandResult result, DataCommandResult commandResult)
        {
            // can be overridden in derived commands to solve additional issues/conditions
            return false;
        }
    }

    /// <summary>
    /// Non-generic form for commands whose result data needs no typed handling.
    /// </summary>
    public abstract class InstrumentXmlExecuteCommand : InstrumentXmlCommand
    {
        protected InstrumentXmlExecuteCommand(Instrument instrument, int commandId, string name)
            : base(instrument, commandId, name)
        {
        }

        protected void DoRunWithData(DataValueBase data, params DataValueBase[] items)
        {
            DataCommand command = CreateCommmand(data, items);
            DoRunInternal(command);
        }

        protected void DoRun(params DataValueBase[] items)
        {
            DataCommand command = CreateCommmand(null, items);
            DoRunInternal(command);
        }
    }
}
