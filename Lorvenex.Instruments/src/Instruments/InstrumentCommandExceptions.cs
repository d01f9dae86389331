/*
 * Defines exceptions that carry the identity of the failing instrument command. Prepare copies the
 * command's id and name when a command is given. A null command leaves CommandName null and
 * CommandId 0. The binary variant builds its message from the received data length and the
 * expected length.
 */
namespace Lorvenex.Instruments
{
	using System;
	using System.Linq;
	using Lorvenex.Data.Communication;
	using Lorvenex.Instruments.InstrumentCommands;

	public class InstrumentCommandException : InstrumentException
	{
		public String CommandName { get; private set; }

		public int CommandId { get; private set; }

		public DataCommandResult CommandResult { get; private set; }

		public InstrumentCommandException(String commandName, int commandId, String message)
			: base(message)
		{
			this.CommandName = commandName;
			this.CommandId = commandId;
		}

		public InstrumentCommandException(
			InstrumentCommand command, 
			String message)
			: base(message)
		{
			this.Prepare(command);
		}

		public InstrumentCommandException(
			InstrumentCommand command, 
			String message, 
			Exception innerException)
			: base(message, innerException)
		{
			this.Prepare(command);
		}

		/// <summary>
		/// The message is the error's Text, or an empty string when error is null.
		/// </summary>
		public InstrumentCommandException(
			InstrumentCommand command, 
			DataCommandError error)
			: base(GetMessage(error))
		{
			this.Prepare(command);
		}

		/// <summary>
		/// Delegates to the error constructor and then keeps the result as CommandResult.
		/// </summary>
		public InstrumentCommandException(
			InstrumentCommand command, 
			DataCommandError error, 
			DataCommandResult result)
			: this(command, error)
		{
			this.CommandResult = result;
		}

		private void Prepare(InstrumentCommand command)
		{
			if (command == null)
			{
				return;
			}

			this.CommandId = command.CommandId;
			this.CommandName = command.Name;
		}

		private static String GetMessage(DataCommandError error)
		{
			if (error == null)
			{
				return string.Empty;
			}
			return error.Text;
		}
	}

	public class InstrumentBinaryDataCommandException :
		InstrumentCommandException
	{
		public byte[] BinaryData { get; private set; }

		public InstrumentBinaryDataCommandException(
			InstrumentCommand command,
			byte[] data,
			int expectedLength)
			: base(command, GetMessage(data, expectedLength))
		{
			this.BinaryData = data;
		}

		public InstrumentBinaryDataCommandException(
			InstrumentCommand command,
			byte[] data,
			string expectedLength)
			: base(command, GetMessage(data, expectedLength))
		{
			this.BinaryData = data;
		}

		private static String GetMessage(byte[] data, int expectedLength)
		{
			return GetMessage(data, expectedLength.ToString());
		}

		/// <summary>
		/// Null data is reported with length 0 and no data part. Otherwise at most the first eight
		/// bytes are appended as dash-separated hex pairs, so 12 bytes with an expected length of
		/// 16 give data-length '12', expected-length '16' and eight hex pairs.
		/// </summary>
		private static String GetMessage(byte[] data, string expectedLength)
		{
			String result = string.Format(
				"Invalid size of given data: data-length:'{0}'; expected-length:'{1}'", 
				data != null ? data.Length : 0, 
				expectedLength);
			if (data != null)
			{
				result += string.Format(
					"; data='{0}'", 
					BitConverter.ToString(data.Take(8).ToArray()));
			}
			return result;
		}

	}
}
