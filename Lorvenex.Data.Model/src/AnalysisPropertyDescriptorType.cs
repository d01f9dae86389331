/*
 * Enumerates measure properties with explicit values 0 through 17; Year takes 17, after Angle,
 * instead of sitting beside Day, Week and Month.
 */
namespace Lorvenex.Data
{
	/// <summary>
	/// Identifies a measure property
	/// </summary>
	public enum AnalysisPropertyDescriptorType
	{
		Individual = 0,
		Parameter1 = 1,
		Standard = 2,
		Parameter3 = 3,
		Parameter4 = 4,
		Parameter5 = 5,
		Checkzone = 6,
		Scale = 7,
		Day = 8,
		Week = 9,
		Month = 10,
		MeasureDate = 11,
		MeasureType = 12,
		Id = 13,
		Name = 14,
		Orientation = 15,
		Angle = 16,
		Year = 17
	}
}
