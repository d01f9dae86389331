/*
 * Builds a thickness scale either from the fixed MicroGlossThicknessMil id and device scale, with
 * all limits editable and a lower bound of 0, or from any given id whose device scale is looked up
 * by its numeric Id.
 */
using Lorvenex.Data.Common;


namespace Lorvenex.Data.Model.FilmThickness
{
	public class FilmThicknessScaleThicknessMilSettings : FilmThicknessScaleSettings
	{
		public FilmThicknessScaleThicknessMilSettings(FilmThicknessSettings parent)
			: base(parent, NumberRange.Id_MicroGlossThicknessMil, PhysicalDeviceDictionary.MicroGlossThicknessMil, true, true, true, true, 0, null)
		{ }

		public FilmThicknessScaleThicknessMilSettings(FilmThicknessSettings parent, NumberRange.NumberRangeId id)
			: base(parent, id, Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(id.Id))
		{ }
	}
}
