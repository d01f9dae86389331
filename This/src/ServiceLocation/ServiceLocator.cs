namespace This.ServiceLocation ;

public static class ServiceLocator
   {
    private static ServiceLocatorProvider currentProvider ;

    /// <summary>
    /// Calls the provider on every read. SetLocatorProvider must run first, since invoking the
    /// unset delegate throws NullReferenceException.
    /// </summary>
    public static IServiceLocator Current { get { return currentProvider() ; } }

    /// <summary>
    /// Assigns the IServiceLocator which will be returned when the Current property is called.
    /// </summary>
    /// <param name="newProvider">The new provider.</param>
    public static void SetLocatorProvider ( ServiceLocatorProvider newProvider ) { currentProvider = newProvider ; }
}
