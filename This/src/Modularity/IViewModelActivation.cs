namespace This.Modularity
{
    /// <summary>
    /// A view model that its use case part tells about activation and asks before deactivation.
    /// </summary>
    public interface IViewModelActivation
    {
        void Activate(UseCasePart part);

        void Deactivate(UseCasePart part);

        bool CanDeactivate(UseCasePart part);
    }
}
