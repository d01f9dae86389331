/*
 * Declares no members; it is ObjectExtension<RegionView> under its own type name.
 */
using This.Regions;
using This.Data;

namespace This.Modularity.Diagnostics {
    public class UIDiagnosticsRegionView : ObjectExtension<RegionView> {
    }
}
