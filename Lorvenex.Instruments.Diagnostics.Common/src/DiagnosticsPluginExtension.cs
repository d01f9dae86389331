/*
 * Fluent extensions that attach an InstrumentEntry predicate to a Plugin through
 * If<InstrumentEntry> and return the same plugin, so they can be chained after it is constructed.
 * Two of them match entries by numeric family id and two by the IsClassicInstrument flag that
 * FamilyTypes.GetFamily reports. Each one checks its arguments for null before attaching anything.
 */
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;
using Lorvenex.Windows.Modularity;
using Lorvenex.Data.Communication;
using System;
using System.Linq;

namespace Lorvenex.Instruments.Diagnostics.Common
{
    public static class DiagnosticsPluginExtension
    {
        public static Plugin ForInstrumentFamilies(this Plugin plugin, params FamilyType[] families)
        {
            Guard.ThrowArgumentNullException(plugin);
            Guard.ThrowArgumentNullException(families);
            // Family ids are cast to int so they can be compared with InstrumentInfo.FamilyType.
            // For example, families whose ids are 3 and 7 match an entry whose FamilyType is 7. A
            // null entry, an entry without InstrumentInfo, or an empty families array never
            // matches. The projection is rebuilt every time the predicate runs.
            plugin.If<InstrumentEntry>(f => f?.InstrumentInfo != null &&
                                            families.Select(family => (int)family.Id).Contains(f.InstrumentInfo.FamilyType));

            return plugin;
        }

        public static Plugin ForNewInstrumentFamilies(this Plugin plugin)
        {
            Guard.ThrowArgumentNullException(plugin);
            // GetFamily is called twice for each evaluation. An entry whose family lookup returns
            // null matches neither this method nor ForClassicInstrumentFamilies.
            _ = plugin.If<InstrumentEntry>(f => f?.InstrumentInfo != null &&
                                            FamilyTypes.GetFamily(f) != null &&
                                            !FamilyTypes.GetFamily(f).IsClassicInstrument);

            return plugin;
        }

        public static Plugin ForClassicInstrumentFamilies(this Plugin plugin)
        {
            Guard.ThrowArgumentNullException(plugin);
            _ = plugin.If<InstrumentEntry>(f => f?.InstrumentInfo != null &&
                                            FamilyTypes.GetFamily(f) != null &&
                                            FamilyTypes.GetFamily(f).IsClassicInstrument);

            return plugin;
        }

        public static Plugin NoInstrumentOrForInstrumentFamilies(this Plugin plugin, params FamilyType[] families)
        {
            Guard.ThrowArgumentNullException(plugin);
            Guard.ThrowArgumentNullException(families);
            // Unlike ForInstrumentFamilies, this predicate accepts a null entry, so the plugin
            // also applies when no entry is supplied. An entry that lacks InstrumentInfo is still
            // rejected.
            plugin.If<InstrumentEntry>(f => f == null || (f.InstrumentInfo != null &&
                                                          families.Select(family => (int)family.Id).Contains(f.InstrumentInfo.FamilyType)));

            return plugin;
        }
    }
}
