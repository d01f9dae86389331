namespace Lorvenex.Data
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Source guids.
	/// </summary>
	public class SourceGuids : DataValueCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SourceGuids"/> class.
		/// </summary>
		public SourceGuids()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SourceGuids"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public SourceGuids(int id)
			: base(id)
		{
		}

		/// <summary>
		/// Gets the guids.
		/// </summary>
		/// <returns>The guids.</returns>
		/// <param name="id">Identifier.</param>
		public IEnumerable<Guid> GetGuids(int id)
		{
			// Ids with no entries give an empty sequence, not null.
			return Items.OfType<DataValueGuid>().Where(v => v.Id == id).Select(v => v.Value).AsEnumerable();
		}

		/// <summary>
		/// Adds the GUID.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="guid">GUID.</param>
		public void AddGuid(int id, Guid guid)
		{
			// Removing first keeps at most one entry per id and value pair, and moves a re-added
			// pair to the end of the list.
			RemoveGuid(id, guid);
			Items.Add(new DataValueGuid(id, guid));
		}

		public void RemoveGuid(int id, Guid guid)
		{
			// Only the first entry matching both id and value is removed, so one call removes a
			// single copy.
			DataValueGuid val = Items.OfType<DataValueGuid>().FirstOrDefault(g => g.Id == id && g.Value == guid);
			if (val != null)
			{
				Items.Remove(val);
			}
		}
	}
}
