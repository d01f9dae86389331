using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.Classic.Descriptions
{
	/// <summary>
	/// Classic command.
	/// </summary>
	public abstract class ClassicCommandDescription<TArgument> : ClassicCommandDescription
	{
		/// <summary>
		/// Get the parameter collection.
		/// </summary>
		/// <returns>Parameter collection.</returns>
		/// <param name="argument">Argument.</param>
		public abstract ParameterCollection GetParameterCollection(TArgument argument);

		/// <summary>
		/// Get the parameter collection.
		/// </summary>
		/// <param name="parameters">Parameter collection.</param>
		public abstract TArgument ParseParameterCollection(ParameterCollection parameters);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="commandId">Command identifier.</param>
		/// <param name="name">Name.</param>
		protected ClassicCommandDescription(int commandId, string name) : base(commandId, name) 
		{
		}

		/// <summary>
		/// Get the parameter collection.
		/// </summary>
		/// <returns>Parameter collection.</returns>
		protected override ParameterCollection GetParameterCollection()
		{
			// The argument comes from GetParameterArgument, so a subclass that needs real values
			// overrides that method rather than this one.
			return this.GetParameterCollection(this.GetParameterArgument());
		}

		/// <summary>
		/// Get the parameter argument.
		/// </summary>
		/// <returns>Parameter argument.</returns>
		protected virtual TArgument GetParameterArgument()
		{
			// Types without a public parameterless constructor, and abstract or interface types,
			// make CreateInstance throw; the catch turns that into default(TArgument), so
			// GetParameterCollection must accept null for reference types.
			try
			{
				return Activator.CreateInstance<TArgument>();
			}
			catch(Exception)
			{
				return default(TArgument);
			}
		}
	}

	/// <summary>
	/// Classic command.
	/// </summary>
	public abstract class ClassicCommandDescription
	{
		/// <summary>
		/// User types.
		/// </summary>
		/// <value>The user types.</value>
		protected UserTypeCollection UserTypes { get; }

		/// <summary>
		/// Name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; }

		/// <summary>
		/// Command identifier.
		/// </summary>
		/// <value>The command identifier.</value>
		public int CommandId { get; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="commandId">Command identifier.</param>
		/// <param name="name">Name.</param>
		protected ClassicCommandDescription(int commandId, string name)
		{
			// Created once per description and attached to every command that
			// GetCommandDescription builds, so items added here show up in each later call.
			this.UserTypes = new UserTypeCollection();

			this.CommandId = commandId;
			this.Name = name;
		}

		/// <summary>
		/// Get the command description.
		/// </summary>
		/// <returns>Command description.</returns>
		public DataValueCollection GetCommandDescription()
		{
			// The collection always holds two items in order: the command first, then its result
			// description.
			DataValueCollection collection = new DataValueCollection();

			// The destination is always the communication end point; subclasses cannot change it.
			DataCommand dataCommand = new DataCommand(this.CommandId, this.Name)
			{
				DestinationId = (int)DataEndPointId.Communication
			};
			// May be null when the subclass does not override GetParameterCollection.
			dataCommand.Parameters = this.GetParameterCollection();
			dataCommand.Items.Add(this.UserTypes);

			collection.Items.Add(dataCommand);
			collection.Items.Add(this.GetCommandResultDescription());

			return collection;
		}

		/// <summary>
		/// Get the parameter collection.
		/// </summary>
		/// <returns>The parameter collection.</returns>
		protected virtual ParameterCollection GetParameterCollection()
		{
			// Null means the command carries no parameters.
			return null;
		}

		/// <summary>
		/// Get the command result description.
		/// </summary>
		/// <returns>The command result collection.</returns>
		protected virtual DataCommandResult GetCommandResultDescription()
		{
			// The result description shares the command's identifier and name, which is how the
			// two are paired.
			return new DataCommandResult(this.CommandId, this.Name);
		}
	}
}
