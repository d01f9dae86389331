/*
 * Appends 26 film-thickness scales to the given list, with ids from 3300 to 3325. Two
 * total-thickness scales come first; then, for each of four layer prefixes, three layers each get
 * a mil scale and a micrometre scale. Each id is passed to DeviceScaleParameter, so Description
 * comes from resources.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Common
{
    public class FilmThicknessDeviceScaleParameters
    {
        internal void AddAllFilmThicknessScales(List<DeviceScaleParameter> mScal)
        {
            var id = 3300;

            mScal.Add(new DeviceScaleParameter(id++)
            {
                ShortName = "total mil",
                LongName = "total mil",
                NeedsReference = false,
                Value = ScaleMeasureValue.FilmThickness
            });
            mScal.Add(new DeviceScaleParameter(id++)
            {
                ShortName = "total mic",
                LongName = "total µm",
                NeedsReference = false,
                Value = ScaleMeasureValue.FilmThickness
            });

            // GetScales yields six scales per prefix, which is why id moves by 6. CC takes
            // 3302–3307, BC 3308–3313, PR 3314–3319 and EC 3320–3325.
            mScal.AddRange(GetScales("CC", id));
            id += 6;
            mScal.AddRange(GetScales("BC", id));
            id += 6;
            mScal.AddRange(GetScales("PR", id));
            id += 6;
            mScal.AddRange(GetScales("EC", id));
            id += 6;
        }

        /// <summary>
        /// Layer i uses startId + 2i for mil and startId + 2i + 1 for micrometres. For "CC" at
        /// 3302, CC1 mil is 3302, CC1 mic is 3303 and CC3 mic is 3307. The iterator is lazy, and
        /// AddRange runs it right away.
        /// </summary>
        private IEnumerable<DeviceScaleParameter> GetScales(string thicknessLayer, int startId)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new DeviceScaleParameter(startId + 2 * i)
                {
                    ShortName = $"{thicknessLayer}{i + 1} mil",
                    LongName = $"{thicknessLayer}{i + 1} mil",
                    NeedsReference = false,
                    Value = ScaleMeasureValue.FilmThickness
                };

                yield return new DeviceScaleParameter(startId + 2 * i + 1)
                {
                    ShortName = $"{thicknessLayer}{i + 1} mic",
                    LongName = $"{thicknessLayer}{i + 1} µm",
                    NeedsReference = false,
                    Value = ScaleMeasureValue.FilmThickness
                };
            }
        }
    }
}
