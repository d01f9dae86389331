namespace Lorvenex.Data.Services
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Lorvenex.Data.Model;

	/// <summary>
	/// Interface that defines a CRUD-Repository for appearance files
	/// </summary>
	public interface IAppearanceFileRepository
	{
		/// <summary>
		/// Loads an appearance file stream from file depending on the id.
		/// </summary>
		Stream RetrieveAppearanceFile(Guid id);

		/// <summary>
		/// Stores the given stream with the given id
		/// </summary>
		void StoreAppearanceFile(Guid id, Stream data);

		/// <summary>
		/// Deletes the stream with the given id
		/// </summary>
		void DeleteAppearanceFile(Guid id);

		/// <summary>
		/// Gets all stored Ids
		/// </summary>
		IEnumerable<Guid> GetAllStoredIds();

		/// <summary>
		/// Stores multiple appearance files
		/// </summary>
		void StoreAppearanceFiles(IEnumerable<Tuple<Guid, Stream>> files);
	}
}
