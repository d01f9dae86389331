namespace This.Modularity
{
    /// <summary>
    /// Observer that the use case manager tells about every activation and deactivation of use
    /// cases and their parts, and that may refuse a deactivation.
    /// </summary>
    public interface IUseCaseActivationAware
    {
        void Activate(UseCase usecase);

        void Deactivate(UseCase usecase);

        bool CanDeactivate(UseCase usecase);

        void ActivatePart(UseCasePart part);

        void DeactivatePart(UseCasePart part);

        bool CanDeactivatePart(UseCasePart part);
    }
}
