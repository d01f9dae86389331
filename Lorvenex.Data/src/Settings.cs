using System.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
	/// <summary>
	/// Settings.
	/// </summary>
	public class Settings : DataValueCollection
	{
		/// <summary>
		/// Sets the setting.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void SetSetting(string key, string value)
		{
			Guard.ThrowArgumentNullException(key);
			// Lookup is by both type and name, so a key already held as another value type gets a
			// separate string entry next to it.
			var findSetting = Items.OfType<DataValueString>().FirstOrDefault(i => i.Name == key);
			if (findSetting == null)
			{
				// The new entry is added with id 0; only the name identifies it here.
				findSetting = new DataValueString(0) { Name = key };
				Items.Add(findSetting);
			}
			findSetting.Value = value;
		}

		/// <summary>
		/// Sets the setting.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void SetSetting(string key, bool value)
		{
			Guard.ThrowArgumentNullException(key);
			// Only the first matching entry is updated; duplicates added through the base
			// collection keep their old values.
			var findSetting = Items.OfType<DataValueBool>().FirstOrDefault(i => i.Name == key);
			if (findSetting == null)
			{
				findSetting = new DataValueBool(0) { Name = key };
				Items.Add(findSetting);
			}
			findSetting.Value = value;
		}

		/// <summary>
		/// Sets the setting.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void SetSetting(string key, int value)
		{
			Guard.ThrowArgumentNullException(key);
			var findSetting = Items.OfType<DataValueInt32>().FirstOrDefault(i => i.Name == key);
			if (findSetting == null)
			{
				findSetting = new DataValueInt32(0) { Name = key };
				Items.Add(findSetting);
			}
			findSetting.Value = value;
		}

		/// <summary>
		/// Sets the setting.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void SetSetting(string key, float value)
		{
			Guard.ThrowArgumentNullException(key);
			var findSetting = Items.OfType<DataValueFloat>().FirstOrDefault(i => i.Name == key);
			if (findSetting == null)
			{
				findSetting = new DataValueFloat(0) { Name = key };
				Items.Add(findSetting);
			}
			findSetting.Value = value;
		}

		/// <summary>
		/// Gets the setting int.
		/// </summary>
		/// <returns>The setting int.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		public int GetSettingInt32(string key, int defaultValue)
		{
			Guard.ThrowArgumentNullException(key);
			// An entry stored under this key with another type is not found, so the default comes
			// back, not a converted value.
			var findSetting = Items.OfType<DataValueInt32>().FirstOrDefault(i => i.Name == key);
			if (findSetting != null)
				return findSetting.Value;
			return defaultValue;
		}

		/// <summary>
		/// Gets the setting float.
		/// </summary>
		/// <returns>The setting float.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		public float GetSettingFloat(string key, float defaultValue)
		{
			Guard.ThrowArgumentNullException(key);
			var findSetting = Items.OfType<DataValueFloat>().FirstOrDefault(i => i.Name == key);
			if (findSetting != null)
				return findSetting.Value;
			return defaultValue;
		}

		/// <summary>
		/// Gets the setting string.
		/// </summary>
		/// <returns>The setting string.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		public string GetSettingString(string key, string defaultValue)
		{
			Guard.ThrowArgumentNullException(key);
			// A stored null string is returned as null; the default applies only when no string
			// entry has this name.
			var findSetting = Items.OfType<DataValueString>().FirstOrDefault(i => i.Name == key);
			if (findSetting != null)
				return findSetting.Value;
			return defaultValue;
		}

		/// <summary>
		/// Gets the setting bool.
		/// </summary>
		/// <returns>The setting bool.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		public bool GetSettingBoolean(string key, bool defaultValue)
		{
			Guard.ThrowArgumentNullException(key);
			var findSetting = Items.OfType<DataValueBool>().FirstOrDefault(i => i.Name == key);
			if (findSetting != null)
				return findSetting.Value;
			return defaultValue;
		}
	}
}
