/*
 * Diagnostic records pairing a UseCaseObject with a description, both set only by the constructor.
 * Each subclass takes a typed source in its constructor, which is why its property can cast Source
 * back to UseCase or UseCasePart.
 */
namespace This.Modularity.Diagnostics {
    public class ActivationItemDiagnostics {
        public UseCaseObject Source { get; private set; }
        public string Description { get; private set; }

        public ActivationItemDiagnostics(UseCaseObject source, string description) {
            Source = source;
            Description = description;
        }
    }

    public class ActivationUseCaseDiagnostics : ActivationItemDiagnostics {
        public UseCase UseCase {
            get { return (UseCase)Source; }
        }

        public ActivationUseCaseDiagnostics(UseCase source, string description)
            : base(source, description) {
        }
    }

    public class ActivationUseCasePartDiagnostics : ActivationItemDiagnostics {
        public UseCasePart UseCasePart {
            get { return (UseCasePart)Source; }
        }

        public ActivationUseCasePartDiagnostics(UseCasePart source, string description)
            : base(source, description) {
        }
    }
}
