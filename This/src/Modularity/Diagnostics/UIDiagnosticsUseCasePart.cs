/*
 * Declares no members; it is ObjectExtension<UseCasePart> under its own type name.
 */
namespace This.Modularity.Diagnostics {
    public class UIDiagnosticsUseCasePart : This.Data.ObjectExtension<UseCasePart> {
    }
}
