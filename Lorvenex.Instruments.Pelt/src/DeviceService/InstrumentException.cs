using System;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
   /// <summary>Exception raising for instruments</summary>
   public class InstrumentException : ApplicationException
   {
      /// <summary>Constructor</summary>
      /// <param name="message">Message</param>
      public InstrumentException(string message)
         : base(message)
      {
         // Zero marks an exception raised without a specific id.
         this.ExceptionId = 0;
      }

      /// <summary>Constructor</summary>
      /// <param name="message">Message</param>
      /// <param name="id">Id</param>
      public InstrumentException(string message, int id)
         : base(message)
      {
         this.ExceptionId = id;
      }
   
      /// <summary>Gets exception id</summary>
      public int ExceptionId { get; }
   }
}
