/*
 * Small fluent helpers: NotNull runs action on item only when both are non-null and reports
 * whether it ran, NotNullReturn returns default otherwise, and Else and IsTrue run action only for
 * false or true.
 */
namespace This
{
	public static class PublicBaseExtensions
	{
		public static bool NotNull<T>(this T item, Action<T> action)
		{
			if (action == null || item == null)
			{
				return false;
			}
			action(item);
			return true;
		}

		public static R? NotNullReturn<T, R>(this T item, Func<T, R> action)
		{
			if (action == null || item == null)
			{
				return default;
			}
			return action(item);
		}

		public static void Else(this bool value, Action action)
		{
			Internal.Guard.ThrowArgumentNullException(action);
			if (value)
				return;

			action();
		}

		public static void IsTrue(this bool value, Action action)
		{
			Internal.Guard.ThrowArgumentNullException(action);
			if (value == false)
				return;

			action();
		}
	}
}
