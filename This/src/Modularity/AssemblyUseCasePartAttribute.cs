using System;
using This.Regions;
using This.Resources;

namespace This.Modularity
{
    /// <summary>
    /// Specifies additional information for a view in an assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = true, AllowMultiple = true)]
    public class AssemblyUseCasePartAttribute : Attribute
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyUseCasePartAttribute"/> class.
        /// </summary>
        /// <param name="usecaseKey">Use case for the part or this type.</param>
        /// <param name="regionKey">Region key for the part or this type.</param>
        /// <param name="viewModelType">Type of viewmodel. In case of null the part creates no viewmodel.</param>
        /// <param name="viewType">Type of view. If the type is a regionawareview the region key is overwritten by the region key of this type.</param>
		public AssemblyUseCasePartAttribute(object usecaseKey, object regionKey, Type viewModelType, Type viewType)
        {
            // These values are stored exactly as given, nulls included.
            UseCaseKey = usecaseKey;
            RegionKey = regionKey;
            ViewType = viewType;
            ViewModelType = viewModelType;
        }

        /// <summary>
        /// Gets the use case key.
        /// </summary>
        public object UseCaseKey { get; private set; }

        /// <summary>
        /// Gets the region key.
        /// </summary>
        public object RegionKey { get; private set; }

        /// <summary>
        /// Gets the type of the view model.
        /// </summary>
        public Type ViewModelType { get; private set; }

        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        public Type ViewType { get; private set; }

        /// <summary>
        /// Returns true if this assembly part is for the given use case.
        /// </summary>
        public virtual bool IsFor(UseCase usecase)
        { return true; }

        /// <summary>
        /// Null means no selector, so parts are not filtered; derived attributes return one to
        /// restrict placement.
        /// </summary>
        public virtual RegionViewSelector GetSelector()
        { return null; }
    }
}
