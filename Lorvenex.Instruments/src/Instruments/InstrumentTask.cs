using Lorvenex.Data;
using Lorvenex.Instruments.COM;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Internal;
using System;
using System.Linq;

namespace Lorvenex.Instruments
{
    /// <summary>
    /// Base instrument task class. This class works with lambda functions:
    /// template T type and instrument.
    /// </summary>
    /// <typeparam name="T">Data type: '.NET type'</typeparam>
    /// <typeparam name="I">Instrument class type: to allow specialized instrument type in task instances.</typeparam>
    public abstract class InstrumentTask<T, I> : IInstrumentTask
        where I : Instrument

    {
        #region properties 

        /// <summary>
        /// Gets instrument access.
        /// </summary>
        public I Instrument
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the default of T until Receive has completed once, so check IsResultValid before
        /// reading it.
        /// </summary>
        public T Result
        {
            get;
            private set;
        }

        public bool IsResultValid
        {
            get;
            private set;
        }

        #endregion

        #region method

        /// <summary>
        /// Drived class handles data receiving from instrument.
        /// </summary>
        /// <returns>T item.</returns>
        protected abstract T OnReceive();

        #endregion

        #region c'tor
        /// <summary>
        /// Initializes the instrument task instance.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        internal InstrumentTask(I instrument)
        {
            Guard.ThrowArgumentNullException(instrument);

            this.Instrument = instrument;
        }
        /// <summary>
        /// Caches the result. The first call reads from the instrument and later calls return the
        /// same value, with no way here to refresh it. If OnReceive throws, nothing is cached and
        /// the next call tries again.
        /// </summary>
        public T Receive()
        {
            if (this.IsResultValid)
            {
                return this.Result;
            }

            this.Result = OnReceive();
            // Set only after OnReceive returns, so a failed read never marks the cached default as
            // valid.
            this.IsResultValid = true;

            return this.Result;
        }
        
        #endregion

        object IInstrumentTask.Result => this.Result;

        object IInstrumentTask.Receive()
        {
            return Receive();
        }
    } // InstrumentTask

    /// <summary>
    /// Task that runs an XML command returning an R and converts it to T. For example, R is a raw
    /// data value and converter maps it to a .NET double.
    /// </summary>
    public class InstrumentTask<T, R, I>
        : InstrumentTask<T, I> 
        where R : DataValueBase
        where I : Instrument
    {
        #region priv. methods

        private InstrumentXmlCommand command;
        private Func<R, T> converter;


        /// <summary>
        /// Handles converting.
        /// </summary>
        /// <returns>Data.</returns>
        protected override T OnReceive()
        {
            // The converter receives whatever the command returns; whether that can be null is not
            // checked here.
            var receivedData = this.command.DoReceiveInternal<R>();
            return this.converter(receivedData);
        }

        #endregion

        #region c'tor
        
        /// <summary>
        /// Initializes the instrument task instance.
        /// </summary>
        /// <param name="instrument">Instrument providing instrument.</param>
        public InstrumentTask(I instrument, InstrumentXmlCommand command, Func<R, T> converter)
            : base(instrument)
        {
            // Both arguments are checked after base(instrument) has already checked the
            // instrument.
            Guard.ThrowArgumentNullException(converter);
            Guard.ThrowArgumentNullException(command);
            
            this.converter = converter;
            this.command = command;
        }

        #endregion
    }   
}
