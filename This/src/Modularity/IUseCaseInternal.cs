using This.Regions;

namespace This.Modularity
{
    /// <summary>
    /// Attaches a use case tree to its manager and registers the views of its parts.
    /// </summary>
    internal interface IUseCaseInternal
    {
        void SetManager(UseCaseManager manager);

        void RegisterViews(UseCaseManager manager, RegionManager regionManager);
    }

    /// <summary>
    /// Attaches a part to its use case.
    /// </summary>
    internal interface IUseCasePartInternal
    {
        void SetUseCase(UseCase usecase);
    }
}
