/*
 * Static hooks the model calls at notable moments: a getter falling back to its default, a
 * property or collection changing, and a property or collection being removed under a Standard or
 * an Organizer. The scale-tolerance getters call LogReturnDefaultValue(this) just before returning
 * a value from ReturnDefaultValue. Every hook returns void, so callers get nothing back and their
 * flow doesn't depend on the call.
 */
using System;

namespace Lorvenex.Data.Model
{
	public static class ModelGuard
	{
		public static bool IsStoped { get; set; }

		public static void LogReturnDefaultValue(InheritanceProperty property)
		{
		}

		public static void LogReturnDefaultValue(InheritanceFascadeBase fascade, string property)
		{
		}

		public static void LogPropertyChanged(InheritanceProperty property, string propertyName)
		{
		}

		public static void LogPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName)
		{
		}

		public static void LogCollectionChanged(InheritancePropertyCollection collection)
		{
		}
		
		public static void LogPropertyRemoved(Standard standard, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
		{
		}

		internal static void LogCollectionRemoved(Standard standard, InheritanceFascadeBase item, InheritancePropertyCollection collection)
		{
		}

		internal static void LogCollectionRemoved(Organizer organizer, InheritanceFascadeBase item, InheritancePropertyCollection collection)
		{
		}

		internal static void LogPropertyRemoved(Organizer organizer, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
		{
		}

		internal static void LogPropertyChanged(Guid changedGuid)
		{
		}
	}
}
