namespace Lorvenex.DataAnnotations
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Allows to get the visualization information of enumerations.
	/// </summary>
	public static class Display
	{
		#region FIELDS

		/// <summary>
		/// The display attribute cache.
		/// </summary>
		private static Dictionary<object, DisplayAttribute> cache = new ();

		#endregion
		#region METHODS

		/// <summary>
		/// Gets the enumeration header.
		/// </summary>
		/// <param name="value">The enumeration value.</param>
		/// <returns>The enumeration header or <c>null</c> if it has not.</returns>
		public static string GetEnumHeader(object value)
		{
			if (value?.GetType()?.IsEnum == true)
			{
				// GetName returns the Name of the DisplayAttribute, localised through ResourceType
				// when one is set, or null when Name is not set.
				return GetAttributeValue(value, i => i.GetName());
			}

			return null;
		}

		/// <summary>
		/// Gets the enumeration header.
		/// </summary>
		/// <param name="value">The enumeration value.</param>
		/// <returns>The enumeration header or <c>null</c> if it has not.</returns>
		public static string GetEnumHeaderOrDefault(object value)
		{
			if (value?.GetType()?.IsEnum == true)
			{
				// An enum member without a DisplayAttribute still yields null here, not its member
				// name.
				return GetAttributeValue(value, i => i.GetName());
			}

			// Non-enum values fall back to ToString, and a null value gives null.
			return value?.ToString();
		}

		/// <summary>
		/// Gets the attribute value.
		/// </summary>
		/// <param name="enumeration">The enumeration value.</param>
		/// <param name="expression">The expression used get the desired header.</param>
		/// <returns>The attribute value.</returns>
		private static string GetAttributeValue(object enumeration, Func<DisplayAttribute, string> expression)
		{
			Type type = enumeration?.GetType();

			if (type == null)
			{
				return null;
			}

			DisplayAttribute customAttribute = null;

			// The cache key is the boxed enum value. Boxed enums compare by type and value, so
			// equal values of different enum types never share an entry.
			if (cache.TryGetValue(enumeration, out customAttribute))
			{
				return expression(customAttribute);
			}

			// The field is found by the ToString name, for example Color.Red becomes member "Red".
			// SingleOrDefault expects at most one DisplayAttribute per field.
			customAttribute = type
								.GetMember(enumeration.ToString())?
								.FirstOrDefault(member => member.MemberType == MemberTypes.Field)?
								.GetCustomAttributes(typeof(DisplayAttribute), false)?
								.Cast<DisplayAttribute>()?
								.SingleOrDefault();

			// If no attribute found, return null
			if (customAttribute == null)
			{
				// Members without a DisplayAttribute are not cached, so each call repeats the
				// reflection lookup.
				return null;
			}

			cache[enumeration] = customAttribute;

			return expression(customAttribute);
		}

		#endregion
	}
}
