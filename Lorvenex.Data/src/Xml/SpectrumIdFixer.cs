/*
 * Walks a DataValueCollection tree and rewrites the Id of each Spectrum item it finds using a
 * fixed lookup table. An id is matched either directly or after subtracting 5000, and in the
 * second case the offset is added back. Ids found in neither form are left unchanged.
 */
using System.Collections.Generic;
namespace Lorvenex.Data.Xml {
    public static class SpectrumIdFixer {
        private readonly static Dictionary<int, int> idFixes = new Dictionary<int, int>()
        {
            { 380, 385 },
            { 430, 435 },
            { 490, 485 },
            { 520, 515 },
            { 540, 545 },
            { 630, 620 },
            { 660, 650 },
        };

        /// <summary>
        /// Recurses depth-first into every nested DataValueCollection item. An item that is a
        /// collection is recursed into and then skipped, so it is never tested as a Spectrum
        /// itself.
        /// </summary>
        public static void FixIncorrectLedSpectrumIds(DataValueCollection collection) {
            foreach (var item in collection.Items) {
                var sub = item as DataValueCollection;
                if (sub != null) {
                    FixIncorrectLedSpectrumIds(sub);
                    continue;
                }

                var spectrum = item as Spectrum;
                if (spectrum != null) {
                    FixId(spectrum);
                }
            }
        }

        private static void FixId(Spectrum spectrum) {
            // A null Id becomes 0 here. Neither 0 nor -5000 is a key in the table, so such a
            // spectrum is left untouched.
            int spectrumId = spectrum.Id ?? 0;
            int newId;
            if (idFixes.TryGetValue(spectrumId, out newId)) {
                spectrum.Id = newId;
                return;
            }
            // The offset range keeps its offset. For example, 5380 minus 5000 gives 380, which
            // maps to 385, so the id becomes 5385.
            if (idFixes.TryGetValue(spectrumId - 5000, out newId)) {
                spectrum.Id = newId + 5000;
                return;
            }
        }
    }
}
