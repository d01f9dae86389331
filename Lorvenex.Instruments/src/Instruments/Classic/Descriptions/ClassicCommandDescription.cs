/*
 * Base classes for command descriptions that convert between a typed return value and a
 * DataCommandResult tagged with the description's command id. The three-parameter form also
 * converts between a typed argument and a ParameterCollection. Subclasses supply these
 * conversions. The base builds sample values by default construction so that the parameterless
 * overrides can describe a result or its parameters. If default construction fails, the sample
 * falls back to default, which is null for reference types.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.InstrumentCommands;
using System;

namespace Lorvenex.Instruments.Classic.Descriptions
{
    public abstract class ClassicCommandDescription<TReturn, TCommandResult, TArgument>
        : ClassicCommandDescription
        where TCommandResult : DataValueBase {

        /// <summary>
        /// Describes the result shape by passing a sample return value, built by
        /// GetDescriptionArgument, through the subclass's GetResultData.
        /// </summary>
        protected override DataCommandResult GetCommandResultDescription() {
            return FillDataCommandResult(GetDescriptionArgument());
        }

        protected override ParameterCollection GetParameterCollection() {
            return GetParameterCollection(GetParameterArgument());
        }

        /// <summary>
        /// Wraps the subclass's conversion in a DataCommandResult that carries this description's
        /// CommandId.
        /// </summary>
        public DataCommandResult FillDataCommandResult(TReturn result) {
            return new DataCommandResult(CommandId) {
                Data = GetResultData(result)
            };
        }
        protected abstract TCommandResult GetResultData(TReturn result);

        public abstract TReturn ParseResult(InstrumentCommand command, TCommandResult data);

        public abstract ParameterCollection GetParameterCollection(TArgument argument);

        public abstract TArgument ParseParameterCollection(ParameterCollection parameters);

        /// <summary>
        /// Any exception from Activator, such as one for a type with no public parameterless
        /// constructor, is swallowed and default is returned. A subclass therefore receives null
        /// for such reference types unless it overrides this method.
        /// </summary>
        protected virtual TArgument GetParameterArgument() {
            try {
                return Activator.CreateInstance<TArgument>();
            }
            catch (Exception) {
                return default(TArgument);
            }

        }
        protected virtual TReturn GetDescriptionArgument() {
            try {
                return Activator.CreateInstance<TReturn>();
            }
            catch (Exception) {
                return default(TReturn);
            }

        }


        protected ClassicCommandDescription(int commandId, string name)
            : base(commandId, name) {
        }


    }

    /// <summary>
    /// Same as the three-parameter form but with no argument conversion, for commands that only
    /// produce a result.
    /// </summary>
    public abstract class ClassicCommandDescription<TReturn, TCommandResult>
        : ClassicCommandDescription
        where TCommandResult : DataValueBase
    {
        protected override DataCommandResult GetCommandResultDescription()
        {
            return FillDataCommandResult(GetDescriptionArgument());
        }

        #region Result Conversion

        public DataCommandResult FillDataCommandResult(TReturn result)
        {
            return new DataCommandResult(CommandId) { Data = GetResultData(result) };
        }

        protected abstract TCommandResult GetResultData(TReturn result);

        public abstract TReturn ParseResult(InstrumentCommand command, TCommandResult data);

        #endregion

        protected virtual TReturn GetDescriptionArgument()
        {
            try
            {
                return Activator.CreateInstance<TReturn>();
            }
            catch (Exception)
            {
                return default(TReturn);
            }

        }

        protected ClassicCommandDescription(int commandId, string name)
            : base(commandId, name)
        {
        }



    }
}
