namespace This.ServiceLocation ;

using System ;
using System.Collections.Generic ;

/// <summary>
/// Resolves services from the application's container.
/// </summary>
public interface IServiceLocator
   {
    object GetInstance ( Type serviceType ) ;

    TService GetInstance<TService> () ;

    IEnumerable<TService> GetAllInstances<TService> () ;
}

/// <summary>
/// Gives the current service locator; set through ServiceLocator.SetLocatorProvider.
/// </summary>
public delegate IServiceLocator ServiceLocatorProvider () ;
