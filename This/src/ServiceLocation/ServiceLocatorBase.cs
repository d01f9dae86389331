namespace This.ServiceLocation ;

using System ;
using System.Collections.Generic ;
using System.Globalization ;
using System.Linq ;

/// <summary>
/// Base of a container adapter: the public lookups hand on to the Do* methods and wrap any
/// failure in an ActivationException.
/// </summary>
public abstract class ServiceLocatorBase : IServiceLocator
   {
    public virtual object GetInstance ( Type serviceType )
       {
        try
           {
            return DoGetInstance(serviceType , null) ;
           }
        catch ( ActivationException )
           {
            throw ;
           }
        catch ( Exception ex )
           {
            throw new ActivationException(FormatActivationExceptionMessage(ex , serviceType , null) , ex) ;
           }
       }

    public virtual TService GetInstance<TService> () { return (TService)GetInstance(typeof(TService)) ; }

    public virtual IEnumerable<TService> GetAllInstances<TService> ()
       {
        try
           {
            return DoGetAllInstances(typeof(TService)).Cast<TService>().ToList() ;
           }
        catch ( Exception ex )
           {
            throw new ActivationException(FormatActivationExceptionMessage(ex , typeof(TService) , null) , ex) ;
           }
       }

    protected abstract object DoGetInstance ( Type serviceType , string key ) ;

    protected abstract IEnumerable<object> DoGetAllInstances ( Type serviceType ) ;

    /// <summary>
    /// Like DoGetInstance, but gives null instead of failing when nothing is registered.
    /// </summary>
    protected abstract object DoTryGetInstance ( Type serviceType , string key ) ;

    protected virtual string FormatActivationExceptionMessage ( Exception actualException , Type serviceType , string key )
       {
        return string.Format(CultureInfo.CurrentUICulture , "Activation error occurred while trying to get instance of type {0}, key \"{1}\": {2}" , serviceType?.Name , key , actualException?.Message) ;
       }
}
