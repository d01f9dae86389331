using System;

namespace Lorvenex.Instruments.Core.Wrapper
{
  /// <summary>
  /// Binary Command Error exception
  /// </summary>
  public class BinaryCommandException : LORVENEXCommunicationException
  {
    /// <summary>
    /// Gets or sets the command identifier.
    /// </summary>
    /// <value>
    /// The command identifier.
    /// </value>
    public int CommandId { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryCommandException"/> class.
    /// </summary>
    /// <param name="errorCode">The error code.</param>
    /// <param name="commandId">The command identifier.</param>
    public BinaryCommandException(int errorCode, int commandId)
      : base(errorCode)
    {
      CommandId = commandId;
    }

    /// <summary>
    /// Checks whether the received binary message is an error
    /// </summary>
    /// <param name="result"> Received result</param>
    /// <param name="commandId">Command id to compare</param>
    public static void ThrowError(byte[] result, uint commandId)
    {
      // Only an 8-byte reply can be an error reply: a 32-bit error code followed by a 32-bit
      // command id, read in machine byte order. Replies of any other length, or null, pass without
      // an exception.
      if (result != null && result.Length == 8)
      {
        var receivedError = BitConverter.ToUInt32(result, 0);
        var receivedCommandId = BitConverter.ToUInt32(result, 4);
        // An id of 0 is taken as an error that applies to any command, so it raises an exception
        // for whichever command is being checked.
        if ((receivedCommandId == commandId || receivedCommandId == 0) && receivedError != ReturnCodes.RCI_NO_ERROR_.Code)
        {
          // The unsigned values are reinterpreted as int without an overflow check, so a code
          // above int.MaxValue becomes negative.
          throw new BinaryCommandException(unchecked((int)receivedError), unchecked((int)commandId));
        }
      }
    }
  }
}
