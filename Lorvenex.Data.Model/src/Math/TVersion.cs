/*
 * Four int version parts, filled by the native GetVersion call.
 */
namespace Lorvenex.Data.Math
{
	internal struct TVersion
	{
		public int Major;
		public int Minor;
		public int Build;
		public int Revision;
	}
}
