/*
 * The top of a fascade tree: it passes null as its parent and declares the abstract hooks that
 * supply root value collections and receive change and removal notifications from properties and
 * collections. SetInfoNames and RemoveInfoNames start the recursive naming walk at this node and
 * use this root's own collections for every descendant. The ancestor and descendant enumerators
 * yield empty sequences unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Data.Model
{
    public abstract class InheritanceFascadeRoot : InheritanceFascadeBase
    {
        internal abstract IEnumerable<DataValueCollectionBase<DataValueBase>> GetRootCollections();
        internal abstract DataValueCollectionBase<DataValueBase> GetRootCollection();
        internal abstract InheritancePropertyCollection GetPropertyCollection();
        internal abstract void OnPropertyChanged(Guid changedGuid);
        internal abstract void OnPropertyChanged(InheritanceProperty property, string propertyName);
        internal abstract void OnPropertyChanged(InheritanceProperty property, string propertyName, DataValueCollectionBase<DataValueBase> root);
        internal abstract void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName);
        internal abstract void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName, object oldValue);
        internal abstract void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property, string propertyName);
        internal abstract void OnPropertyRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property);
        internal abstract void OnPropertyRemoved(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property);
        internal abstract void OnCollectionRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection);
        internal abstract void OnCollectionChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection);
        public InheritanceFascadeRoot()
            : base(null)
        {
        }

        /// <summary>
        /// Writes identifier names and descriptions onto current values in every root collection of
        /// the whole tree below this node.
        /// </summary>
        public void SetInfoNames()
        {
            SetInfoNamesInternal(this);
        }

        /// <summary>
        /// Reverses SetInfoNames by writing null into the same Name and Description fields that
        /// naming would have filled.
        /// </summary>
        public void RemoveInfoNames()
        {
            RemoveInfoNamesInternal(this);
        }

        #region GetAncestor and descendants

        /// <summary>
        /// Default is an empty sequence, so a root that does not override this reports no
        /// ancestors.
        /// </summary>
        internal virtual IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrent()
        {
            yield break;
        }
        internal virtual IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrent(DataValueCollectionBase<DataValueBase> current)
        {
            yield break;
        }

        /// <summary>
        /// Also empty by default. Callers enumerating descendants get nothing until a subclass
        /// supplies them.
        /// </summary>
        internal virtual IEnumerable<DataValueCollectionBase<DataValueBase>> GetDescendantsWithCurrent()
        {
            yield break;
        }

        internal virtual IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestor()
        {
            yield break;
        }
        #endregion
    }
}
