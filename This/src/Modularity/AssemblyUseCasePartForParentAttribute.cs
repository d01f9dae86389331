using System;
using This.Regions;
using This.Resources;

namespace This.Modularity
{
    /// <summary>
    /// Specifies additional information for a view in an assembly.
    /// Restricts to the given parents.
    /// <seealso cref="AssemblyUseCasePartAttribute"/> 
    /// </summary>
    public class AssemblyUseCasePartForParentAttribute : AssemblyUseCasePartAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyUseCasePartForParentAttribute"/> class.
        /// </summary>
        /// <param name="usecaseKey">Use case for the part or this type.</param>
        /// <param name="regionKey">Region key for the part or this type.</param>
        /// <param name="viewModelType">Type of viewmodel. In case of null the part creates no viewmodel.</param>
        /// <param name="viewType">Type of view. If the type is a regionawareview the region key is overwritten by the region key of this type.</param>
        public AssemblyUseCasePartForParentAttribute(object usecaseKey, object regionKey, Type viewModelType, Type viewType, params object[] parentUsecaseKey) : base(usecaseKey, regionKey, viewModelType, viewType)
        { ParentUseCaseKey = parentUsecaseKey; }

        /// <summary>
        /// Gets the parent use case key. The specified keys are combined with a OR-expression.
        /// </summary>
        public object[] ParentUseCaseKey { get; private set; }

        /// <summary>
        /// Returns true if this assembly part is for the given use case.
        /// </summary>
        public override bool IsFor(UseCase usecase)
        {
            // Fails for a root use case, since it has no parent, and also when no parent keys were
            // given.
            if (usecase == null || usecase.Parent == null || ParentUseCaseKey == null)
                return false;

            // Matches when any one of the keys equals the parent's key; an empty key array never
            // matches.
            foreach (var key in ParentUseCaseKey)
                if (usecase.Parent.HasKey(key))
                    return true;
            return false;
        }

        /// <summary>
        /// Gives the region a selector that applies the same parent-key rule to parts.
        /// </summary>
        public override RegionViewSelector GetSelector()
        { return new ParentRegionViewSelector(ParentUseCaseKey); }

        #region RegionViewSelector itself

        /// <summary>
        /// Applies the parent-key rule to a part by checking the parent of the part's use case.
        /// </summary>
        private class ParentRegionViewSelector : RegionViewSelector
        {
            /// <summary>
            /// Initialisiert eine neue Instanz der <see cref="ParentRegionViewSelector"/> Klasse.
            /// </summary>
            public ParentRegionViewSelector(object[] parentUseCaseKey)
            { ParentUseCaseKey = parentUseCaseKey; }

            public object[] ParentUseCaseKey { get; private set; }

            public override bool IsFor(UseCasePart part)
            {
                // A part that is detached, or whose use case has no parent, is never selected.
                if (part == null || part.UseCase == null || part.UseCase.Parent == null || ParentUseCaseKey == null)
                    return false;

                foreach (var key in ParentUseCaseKey)
                    if (part.UseCase.Parent.HasKey(key))
                        return true;
                return false;
            }
        }
        #endregion
    }
}
