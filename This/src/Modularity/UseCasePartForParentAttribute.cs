/*
 * Restricts a use-case part to use cases whose parent carries a given key. IsFor accepts a use
 * case only when it has a parent for which HasKey matches the stored parent key. GetSelector
 * returns a nested selector holding the same key, which applies the same parent test to a part
 * through the part's UseCase.
 */
namespace This.Modularity {
    using System;
    using This.Regions;

    /// <seealso cref="This.Modularity.UseCasePartAttribute" />
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class UseCasePartForParentAttribute : UseCasePartAttribute {

        public object ParentUseCaseKey {
            get;
            private set;
        }

        public UseCasePartForParentAttribute(object usecaseKey, object parentUseCase)
            : base(usecaseKey) {
            ParentUseCaseKey = parentUseCase;
        }

        public UseCasePartForParentAttribute(object usecaseKey, object regionKey, Type viewType, object parentUseCase)
            : base(usecaseKey, regionKey, viewType) {
            ParentUseCaseKey = parentUseCase;
        }

        public UseCasePartForParentAttribute(object usecaseKey, object usecasePartKey, object regionKey, Type viewType, object parentUseCase)
            : base(usecaseKey, usecasePartKey, regionKey, viewType) {
            ParentUseCaseKey = parentUseCase;
        }

        public override bool IsFor(UseCase usecase) {
            // A null use case, or one without a parent, never matches, so the method returns false
            // for top-level use cases.
            if (usecase == null || usecase.Parent == null)
                return false;
            return usecase.Parent.HasKey(ParentUseCaseKey);
        }

        public override RegionViewSelector GetSelector() {
            // A new selector instance is created on each call, carrying this attribute's parent
            // key.
            return new ParentRegionViewSelector(ParentUseCaseKey);
        }

        private class ParentRegionViewSelector : RegionViewSelector {
            public object ParentUseCaseKey {
                get;
                private set;
            }

            public ParentRegionViewSelector(object parentUseCaseKey) : base() {
                ParentUseCaseKey = parentUseCaseKey;
            }

            public override bool IsFor(UseCasePart part) {
                if (part == null)
                    return false;
                // If the part has no use case or its use case has no parent, the chain yields
                // null, and ?? turns that into false.
                return part.UseCase?.Parent?.HasKey(ParentUseCaseKey) ?? false;
            }
        }
    }
}
