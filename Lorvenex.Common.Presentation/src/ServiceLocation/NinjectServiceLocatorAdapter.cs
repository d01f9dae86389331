/*
 * Adapts a Ninject StandardKernel to the ServiceLocatorBase contract, so service-locator lookups
 * resolve through the kernel. Each override maps one base call onto the matching kernel call,
 * passing a non-empty key through as the binding name.
 */
using Microsoft.Extensions.Logging;
using Lorvenex.Logging;
using Ninject;
using Ninject.Activation;
using Ninject.Activation.Blocks;
using Ninject.Parameters;
using System;
using System.Collections.Generic;
using This.ServiceLocation;
using Ninject.Syntax;

namespace Lorvenex.ServiceLocation
{
    public class NinjectServiceLocatorAdapter : ServiceLocatorBase
    {
        private readonly StandardKernel compositionContainer;

        public NinjectServiceLocatorAdapter(
            StandardKernel compositionContainer)
        {
            this.compositionContainer = compositionContainer;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var retVal = new List<object>();

            var resolved = compositionContainer.GetAll(serviceType);
            // AddRange enumerates the kernel's results here, so callers receive a filled list
            // rather than a deferred sequence.
            if (resolved != null) retVal.AddRange(resolved);

            return retVal;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null or empty key resolves the unnamed binding. Any other key is used as the
            // Ninject binding name.
            var retVal = string.IsNullOrEmpty(key) 
                ? compositionContainer.Get(serviceType) 
                : compositionContainer.Get(serviceType, key);

            if (retVal == null)
            {
                // A null result becomes an ActivationException, with a message built by the base
                // class from the type and key.
                throw new This.ServiceLocation.ActivationException(this.FormatActivationExceptionMessage(new This.ServiceLocation.ActivationException("Export not found"), serviceType, key));
            }

            return retVal;
        }

        protected override object DoTryGetInstance(Type serviceType, string key)
        {
            // TryGet returns null instead of throwing when nothing can be resolved.
            return string.IsNullOrEmpty(key) 
                ? compositionContainer.TryGet(serviceType) 
                : compositionContainer.TryGet(serviceType, key);
        }
    }

}
