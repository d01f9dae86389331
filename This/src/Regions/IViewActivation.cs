using This.Modularity;

namespace This.Regions
{
    /// <summary>
    /// A view that its region part tells when it is attached, reattached or detached, and asks
    /// before detaching.
    /// </summary>
    public interface IViewActivation
    {
        void Activate(UseCasePart part);

        void Deactivate(UseCasePart part);

        bool CanDeactivate(UseCasePart part);
    }
}
