/*
 * Declares no members; it is ObjectExtension<UseCase> under its own type name.
 */
namespace This.Modularity.Diagnostics {
    public class UIDiagnosticsUseCase : This.Data.ObjectExtension<UseCase> {
    }
}
