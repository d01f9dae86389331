/*
 * Maps each node in a tree of property-collection identifiers onto nested DataValueCollectionBase
 * containers, and reads, creates and removes the values stored in them. A node with no Parent or
 * Identifier stands for the root collection itself. Every other node finds its container by first
 * resolving its parent's container, then taking the first child collection its Identifier matches;
 * when forceCreate is set, missing levels are created. Ancestor and descendant lookups repeat this
 * descent from each collection the Root facade yields, so one node addresses the matching
 * container in many root collections at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Util;

namespace Lorvenex.Data.Model {

  public class InheritancePropertyCollection : NotificationObject {

    /// <summary>
    /// Null only for the top node. Every path-walking method stops at a node whose Parent or
    /// Identifier is null and uses the supplied root collection there.
    /// </summary>
    public InheritancePropertyCollection Parent { get; private set; }

    public InheritanceFascadeRoot Root { get; private set; }

    /// <summary>
    /// Selects child collections through IsCollection and supplies Id, Name and an optional Factory
    /// to CreateCollection. It can be reassigned internally, and lookups read it each time, so a
    /// new value changes which container the node addresses.
    /// </summary>
    public PropertyCollectionIdentifier Identifier { get; internal set; }

    /// <summary>
    /// Type instantiated by CreateCollection when neither factory is set. It needs a public
    /// parameterless constructor and must cast to DataValueCollectionBase&lt;DataValueBase&gt;.
    /// </summary>
    public Type CollectionType { get; private set; }

    /// <summary>
    /// Per-node factory; when set, it takes precedence over Identifier.Factory and CollectionType.
    /// </summary>
    public Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> Factory { get; private set; }

    /// <summary>
    /// Passed to Root with the notifications raised by this node's own operations. The
    /// descendant-wide removals pass the caller's item instead.
    /// </summary>
    public InheritanceFascadeBase Fascade { get; private set; }

    /// <summary>
    /// Builds the top node. Parent and Identifier stay null, so every lookup through it resolves to
    /// the root collection itself. Only root is null-checked; fascade may be null.
    /// </summary>
    public InheritancePropertyCollection(InheritanceFascadeRoot root, InheritanceFascadeBase fascade) {
      if (root == null)
        throw new ArgumentNullException("root");
      this.CollectionType = typeof (DataValueCollection);
      this.Root = root;
      this.Fascade = fascade;
    }

    /// <summary>
    /// Child node whose created containers use the default DataValueCollection type.
    /// </summary>
    public InheritancePropertyCollection(InheritanceFascadeRoot root, InheritancePropertyCollection parent, PropertyCollectionIdentifier identifier, InheritanceFascadeBase fascade) {
      if (parent == null)
        throw new ArgumentNullException("parent");
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (root == null)
        throw new ArgumentNullException("root");
      this.CollectionType = typeof (DataValueCollection);
      this.Root = root;
      this.Parent = parent;
      this.Identifier = identifier;
      this.Fascade = fascade;
    }

    /// <summary>
    /// Child node with an explicit container type, stored as given and first used when
    /// CreateCollection instantiates it.
    /// </summary>
    public InheritancePropertyCollection(InheritanceFascadeRoot root, InheritancePropertyCollection parent, PropertyCollectionIdentifier identifier, InheritanceFascadeBase fascade, Type collectionType) {
      if (parent == null)
        throw new ArgumentNullException("parent");
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (root == null)
        throw new ArgumentNullException("root");
      this.CollectionType = collectionType;
      this.Root = root;
      this.Parent = parent;
      this.Identifier = identifier;
      this.Fascade = fascade;
    }

    /// <summary>
    /// Child node whose containers come from factory. CollectionType stays DataValueCollection and
    /// is used only if factory is null and the identifier has no Factory either.
    /// </summary>
    public InheritancePropertyCollection(InheritanceFascadeRoot root, InheritancePropertyCollection parent, PropertyCollectionIdentifier identifier, InheritanceFascadeBase fascade, Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>> factory) {
      if (parent == null)
        throw new ArgumentNullException("parent");
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (root == null)
        throw new ArgumentNullException("root");
      this.CollectionType = typeof (DataValueCollection);
      this.Root = root;
      this.Parent = parent;
      this.Identifier = identifier;
      this.Factory = factory;
      this.Fascade = fascade;
    }

    public void ClearCurrent() => this.ClearCurrent(this.Root.GetRootCollection());

    /// <summary>
    /// Detaches this node's container from its parent's container within root, then reports it
    /// through OnCollectionRemoved. Both lookups run without forceCreate, so if either container is
    /// missing nothing is removed and no notification is raised. The top node throws because it is
    /// the root collection and has no parent to detach from.
    /// </summary>
    public void ClearCurrent(DataValueCollectionBase<DataValueBase> root) {
      if (this.Parent == null)
        throw new InvalidOperationException("Item is root element: clear current not allowed.");
      DataValueCollectionBase<DataValueBase> currentCollection1 = this.GetCurrentCollection(false, root);
      DataValueCollectionBase<DataValueBase> currentCollection2 = this.Parent.GetCurrentCollection(false, root);
      if (currentCollection1 == null || currentCollection2 == null)
        return;
      currentCollection2.Remove(currentCollection1);
      this.Root.OnCollectionRemoved(root, this.Fascade, this);
    }

    /// <summary>
    /// For every collection from Root.GetDescendantsWithCurrent, descends to the parent node's
    /// container and removes the first child collection this Identifier matches. Each removal is
    /// reported with that descendant's root collection and the given item, and descendants lacking
    /// the path are skipped. Requires Parent to be set, since it is read directly.
    /// </summary>
    public void ClearDescendantsWithCurrent(InheritanceFascadeBase item) {
      foreach (InheritancePropertyCollection.CursorContext cursorContext in this.Parent.DescendantsWithCurrentContexts) {
        DataValueCollectionBase<DataValueBase> valueCollectionBase = cursorContext.Collection.Items.OfType<DataValueCollectionBase<DataValueBase>>().FirstOrDefault<DataValueCollectionBase<DataValueBase>>(c => this.Identifier.IsCollection(c));
        if (valueCollectionBase != null) {
          cursorContext.Collection.Remove(valueCollectionBase);
          this.Root.OnCollectionRemoved(cursorContext.Root, item, this);
        }
      }
    }

    /// <summary>
    /// Same pruning over the parent-level containers from AncestorWithCurrentCollections, but no
    /// Root notification is raised.
    /// </summary>
    public void ClearAncestorsWithCurrent() {
      foreach (DataValueCollectionBase<DataValueBase> valueCollectionBase in this.Parent.AncestorWithCurrentCollections) {
        DataValueCollectionBase<DataValueBase> childCollection = valueCollectionBase.Items.OfType<DataValueCollectionBase<DataValueBase>>().FirstOrDefault<DataValueCollectionBase<DataValueBase>>(c => this.Identifier.IsCollection(c));
        if (childCollection != null)
          valueCollectionBase.Remove(childCollection);
      }
    }

    /// <summary>
    /// Flattens the items of every container this node addresses under Root.GetAncestorWithCurrent,
    /// in the order Root yields them, and returns the first T the identifier matches. The earliest
    /// container holding a match wins, and default(T) is returned when none does.
    /// </summary>
    public T GetBackProperty<T>(PropertyIdentifier identifier) where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      return this.AncestorWithCurrentCollections.SelectMany<DataValueCollectionBase<DataValueBase>, DataValueBase>(c => c.Items).OfType<T>().Where<T>(new Func<T, bool>(identifier.IsProperty)).FirstOrDefault<T>();
    }

    /// <summary>
    /// Same search, but current is handed to Root.GetAncestorWithCurrent(current) at the top of the
    /// descent.
    /// </summary>
    public T GetBackProperty<T>(PropertyIdentifier identifier, DataValueCollectionBase<DataValueBase> current) where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      return (from s in this.GetAncestorWithCurrentCollections(current)
              from p in s.Items.OfType<T>()
              where identifier.IsProperty(p)
              select p).FirstOrDefault<T>();
    }

    /// <summary>
    /// Same search as GetBackProperty, but over the containers reached from Root.GetAncestor.
    /// </summary>
    public T GetBeforeCurrentProperty<T>(PropertyIdentifier identifier) where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      return (from s in this.AncestorCollections
              from p in s.Items.OfType<T>()
              where identifier.IsProperty(p)
              select p).FirstOrDefault<T>();
    }

    /// <summary>
    /// Looks only at the direct items of collection, not inside nested collections.
    /// </summary>
    public T FindCurrentPropertyDirect<T>(PropertyIdentifier identifier, DataValueCollectionBase<DataValueBase> collection) where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (collection == null)
        throw new ArgumentNullException("collection");
      return collection.Items.OfType<T>().FirstOrDefault<T>(p => identifier.IsProperty(p));
    }

    public T FindCurrentProperty<T>(PropertyIdentifier identifier, DataValueCollectionBase<DataValueBase> root) where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (identifier == null)
        throw new ArgumentNullException("root");
      // Resolves without forceCreate, so a missing container yields default(T) rather than
      // creating levels or throwing.
      DataValueCollectionBase<DataValueBase> currentCollection = this.GetCurrentCollection(false, root);
      return currentCollection == null ? default (T) : this.FindCurrentPropertyDirect<T>(identifier, currentCollection);
    }

    public T FindCurrentProperty<T>(PropertyIdentifier identifier) where T : DataValueBase => this.FindCurrentProperty<T>(identifier, this.Root.GetRootCollection());

    public DataValueBase FindCurrentProperty(PropertyIdentifier identifier) => this.FindCurrentProperty<DataValueBase>(identifier);

    public T GetOrCreateCurrentProperty<T>(InheritanceProperty property, PropertyIdentifier identifier) where T : DataValueBase => this.GetOrCreateCurrentProperty<T>(property, identifier, this.Root.GetRootCollection());

    /// <summary>
    /// Returns the existing property when one is found. Otherwise property.CreateProperty() is cast
    /// to T, throwing InvalidCastException for another type, and stored through AddCurrentProperty,
    /// which creates any missing containers. The returned object is the one placed in the
    /// collection.
    /// </summary>
    public T GetOrCreateCurrentProperty<T>(
      InheritanceProperty property,
      PropertyIdentifier identifier,
      DataValueCollectionBase<DataValueBase> root)
      where T : DataValueBase {
      if (identifier == null)
        throw new ArgumentNullException("identifier");
      if (root == null)
        throw new ArgumentNullException("root");
      T property1 = this.FindCurrentProperty<T>(identifier, root);
      if (property1 == null) {
        property1 = (T) property.CreateProperty();
        this.AddCurrentProperty(property1, root);
      }
      return property1;
    }

    public void AddCurrentProperty(DataValueBase property) => this.AddCurrentProperty(property, this.Root.GetRootCollection());

    /// <summary>
    /// Uses forceCreate, so missing containers are built level by level down from root, raising
    /// OnCollectionChanged for each one created. No existing match is looked for here;
    /// GetOrCreateCurrentProperty does that lookup first.
    /// </summary>
    public void AddCurrentProperty(DataValueBase property, DataValueCollectionBase<DataValueBase> root) {
      if (property == null)
        throw new ArgumentNullException("property");
      DataValueCollectionBase<DataValueBase> currentCollection = this.GetCurrentCollection(true, root);
      if (currentCollection == null)
        throw new InvalidOperationException("Missing current collection");
      currentCollection.Items.Add(property);
    }

    /// <summary>
    /// Adds into this node's container inside standard, building missing levels through
    /// GetMergeCollection. No Root notification is raised for the property or the created
    /// containers.
    /// </summary>
    internal void AddMergeProperty(
      Standard standard,
      DataValueBase property,
      StandardFascadeMergeOptions options) {
      if (standard == null)
        throw new ArgumentNullException("standard");
      if (property == null)
        throw new ArgumentNullException("property");
      DataValueCollectionBase<DataValueBase> mergeCollection = this.GetMergeCollection(standard, options);
      if (mergeCollection == null)
        throw new InvalidOperationException("Missing merge collection");
      mergeCollection.Items.Add(property);
    }

    public bool RemoveCurrentProperty(
      PropertyIdentifier propertyIdentifier,
      InheritanceProperty inheritanceProperty) => this.RemoveCurrentProperty(propertyIdentifier, inheritanceProperty, this.Root.GetRootCollection());

    /// <summary>
    /// Removes the first matching item from the existing container and raises OnPropertyRemoved.
    /// Returns false without notifying when the container or property is missing.
    /// </summary>
    public bool RemoveCurrentProperty(
      PropertyIdentifier propertyIdentifier,
      InheritanceProperty inheritanceProperty,
      DataValueCollectionBase<DataValueBase> root) {
      if (propertyIdentifier == null)
        throw new ArgumentNullException("propertyIdentifier");
      DataValueCollectionBase<DataValueBase> currentCollection = this.GetCurrentCollection(false, root);
      if (currentCollection == null)
        return false;
      DataValueBase property = this.FindCurrentPropertyDirect<DataValueBase>(propertyIdentifier, currentCollection);
      if (property == null)
        return false;
      currentCollection.Remove(property);
      this.Root.OnPropertyRemoved(root, this.Fascade, this, inheritanceProperty);
      // Prunes emptied containers. When a non-top container has no items left it is detached
      // through ClearCurrent, which raises OnCollectionRemoved too. A ScaleSettings container
      // whose IsEnabled has a value is kept, since that value lives on the container rather than
      // in Items.
      if (this.Parent != null) {
        ScaleSettings scaleSettings = currentCollection as ScaleSettings;
        if (currentCollection.Items.Count == 0 && (scaleSettings == null || !scaleSettings.IsEnabled.HasValue))
          this.ClearCurrent(root);
      }
      return true;
    }

    /// <summary>
    /// In each descendant from Root.GetDescendantsWithCurrent, removes the first item of this
    /// node's container matching propertyIdentifier and raises OnPropertyRemoved with that
    /// descendant's root. Unlike RemoveCurrentProperty, emptied containers stay in place.
    /// </summary>
    public void RemoveDescendantsWithCurrentProperty(
      InheritanceFascadeBase item,
      InheritanceProperty property,
      PropertyIdentifier propertyIdentifier) {
      if (propertyIdentifier == null)
        throw new ArgumentNullException("propertyIdentifier");
      foreach (InheritancePropertyCollection.CursorContext descendantsWithCurrentContext in this.DescendantsWithCurrentContexts) {
        DataValueBase found = descendantsWithCurrentContext.Collection.Items.FirstOrDefault<DataValueBase>(p => propertyIdentifier.IsProperty(p));
        if (found != null) {
          descendantsWithCurrentContext.Collection.Remove(found);
          this.Root.OnPropertyRemoved(descendantsWithCurrentContext.Root, item, this, property);
        }
      }
    }

    /// <summary>
    /// Joins identifier names below the top node, each preceded by a backslash. For top → A → B it
    /// returns \A\B; the top node itself returns an empty string.
    /// </summary>
    public string GetPath() => this.Parent == null || this.Identifier == null ? string.Empty : this.Parent.GetPath() + "\\" + this.Identifier.Name;

    /// <summary>
    /// Lazily descends from each collection Root.GetDescendantsWithCurrent yields. Levels with no
    /// matching child drop out. Unlike GetCurrentCollection, which takes the first match, a
    /// container with several matching children contributes each of them.
    /// </summary>
    private IEnumerable<DataValueCollectionBase<DataValueBase>> DescendantsWithCurrentCollections => this.Identifier == null || this.Parent == null
      ? this.Root.GetDescendantsWithCurrent().Select<DataValueCollectionBase<DataValueBase>, DataValueCollectionBase<DataValueBase>>(s => s)
      : (from s in this.Parent.DescendantsWithCurrentCollections
         from l in s.Items.OfType<DataValueCollectionBase<DataValueBase>>()
         where this.Identifier.IsCollection(l)
         select l);

    /// <summary>
    /// The identifier filters only the last level; the levels above use each ancestor node's own
    /// Identifier through Parent.AncestorWithCurrentCollections. A null identifier returns Root's
    /// sequence unfiltered, as the top node does.
    /// </summary>
    internal IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrentCollections(
      PropertyCollectionIdentifier identifier) => identifier == null || this.Parent == null
      ? this.Root.GetAncestorWithCurrent().Select<DataValueCollectionBase<DataValueBase>, DataValueCollectionBase<DataValueBase>>(s => s)
      : (from s in this.Parent.AncestorWithCurrentCollections
         from l in s.Items.OfType<DataValueCollectionBase<DataValueBase>>()
         where identifier.IsCollection(l)
         select l);

    /// <summary>
    /// Same descent, but current is passed to Root.GetAncestorWithCurrent(current) and through
    /// every parent level on the way.
    /// </summary>
    internal IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrentCollections(
      PropertyCollectionIdentifier identifier,
      DataValueCollectionBase<DataValueBase> current) => identifier == null || this.Parent == null
      ? this.Root.GetAncestorWithCurrent(current).Select<DataValueCollectionBase<DataValueBase>, DataValueCollectionBase<DataValueBase>>(s => s)
      : (from s in this.Parent.GetAncestorWithCurrentCollections(current)
         from l in s.Items.OfType<DataValueCollectionBase<DataValueBase>>()
         where identifier.IsCollection(l)
         select l);

    internal IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrentCollections(
      DataValueCollectionBase<DataValueBase> current) => this.GetAncestorWithCurrentCollections(this.Identifier, current);

    internal IEnumerable<DataValueCollectionBase<DataValueBase>> AncestorWithCurrentCollections => this.GetAncestorWithCurrentCollections(this.Identifier);

    /// <summary>
    /// Same descent starting from Root.GetAncestor.
    /// </summary>
    private IEnumerable<DataValueCollectionBase<DataValueBase>> AncestorCollections => this.Identifier == null || this.Parent == null
      ? this.Root.GetAncestor().Select<DataValueCollectionBase<DataValueBase>, DataValueCollectionBase<DataValueBase>>(s => s)
      : (from s in this.Parent.AncestorCollections
         from l in s.Items.OfType<DataValueCollectionBase<DataValueBase>>()
         where this.Identifier.IsCollection(l)
         select l);

    /// <summary>
    /// Like DescendantsWithCurrentCollections, but each result keeps the top-level collection it
    /// was reached from. The removal methods pass that collection to OnCollectionRemoved or
    /// OnPropertyRemoved.
    /// </summary>
    private IEnumerable<InheritancePropertyCollection.CursorContext> DescendantsWithCurrentContexts => this.Identifier == null || this.Parent == null
      ? this.Root.GetDescendantsWithCurrent().Select<DataValueCollectionBase<DataValueBase>, InheritancePropertyCollection.CursorContext>(s => new InheritancePropertyCollection.CursorContext() {
          Root = s,
          Collection = s
        })
      : (from s in this.Parent.DescendantsWithCurrentContexts
         from l in s.Collection.Items.OfType<DataValueCollectionBase<DataValueBase>>()
         where this.Identifier.IsCollection(l)
         select new InheritancePropertyCollection.CursorContext() {
           Root = s.Root,
           Collection = l
         });

    /// <summary>
    /// Recursive resolution. The top node or a null identifier returns root. Otherwise the parent's
    /// container is resolved with the same forceCreate, and the first child collection identifier
    /// matches is returned. With forceCreate false, a missing level yields null. With it true, the
    /// parent chain is built first, then this level is created unnamed, appended and announced with
    /// OnCollectionChanged.
    /// </summary>
    internal DataValueCollectionBase<DataValueBase> GetCurrentCollection(
      PropertyCollectionIdentifier identifier,
      bool forceCreate,
      DataValueCollectionBase<DataValueBase> root) {
      if (root == null)
        throw new ArgumentNullException("root");
      if (identifier == null || this.Parent == null)
        return root;
      DataValueCollectionBase<DataValueBase> currentCollection = this.Parent.GetCurrentCollection(forceCreate, root);
      if (currentCollection == null && !forceCreate)
        return null;
      if (currentCollection == null & forceCreate)
        throw new InvalidOperationException("Parent must create container.");
      DataValueCollectionBase<DataValueBase> valueCollectionBase = currentCollection.Items.OfType<DataValueCollectionBase<DataValueBase>>().Where<DataValueCollectionBase<DataValueBase>>(c => identifier.IsCollection(c)).FirstOrDefault<DataValueCollectionBase<DataValueBase>>();
      if (valueCollectionBase == null & forceCreate) {
        valueCollectionBase = this.CreateCollection(false);
        currentCollection.Items.Add(valueCollectionBase);
        this.Root.OnCollectionChanged(this.Fascade, this);
      }
      return valueCollectionBase;
    }

    /// <summary>
    /// Unlike the three-argument overload, a null root falls back to Root.GetRootCollection()
    /// instead of throwing.
    /// </summary>
    internal DataValueCollectionBase<DataValueBase> GetCurrentCollection(
      bool forceCreate,
      DataValueCollectionBase<DataValueBase> root) {
      if (root == null)
        root = this.Root.GetRootCollection();
      return this.GetCurrentCollection(this.Identifier, forceCreate, root);
    }

    internal DataValueCollectionBase<DataValueBase> GetCurrentCollection(bool forceCreate = false) => this.GetCurrentCollection(this.Identifier, forceCreate, this.Root.GetRootCollection());

    /// <summary>
    /// Casts the resolved container to T, throwing InvalidCastException for another type, then runs
    /// action on it if one is given. A missing container returns default(T), and action is not run.
    /// </summary>
    internal T GetCurrentCollection<T>(bool forceCreate, Action<T> action) where T : DataValueCollectionBase<DataValueBase> {
      DataValueCollectionBase<DataValueBase> currentCollection = this.GetCurrentCollection(forceCreate);
      if (currentCollection == null)
        return default (T);
      T obj = (T) currentCollection;
      Action<T> action1 = action;
      if (action1 != null)
        action1(obj);
      return obj;
    }

    internal T GetCurrentCollection<T>(bool forceCreate = false) where T : DataValueCollectionBase<DataValueBase> {
      DataValueCollectionBase<DataValueBase> currentCollection = this.GetCurrentCollection(forceCreate);
      return currentCollection == null ? default (T) : (T) currentCollection;
    }

    /// <summary>
    /// Builds the path inside root regardless of what already exists, appending each missing level.
    /// Created levels are named from Identifier when options contains SetInfoName. No Root
    /// notification is raised, and the top node returns root itself.
    /// </summary>
    internal DataValueCollectionBase<DataValueBase> GetMergeCollection(
      DataValueCollectionBase<DataValueBase> root,
      StandardFascadeMergeOptions options) {
      if (root == null)
        throw new ArgumentNullException("root");
      if (this.Identifier == null || this.Parent == null)
        return root;
      DataValueCollectionBase<DataValueBase> mergeCollection = this.Parent.GetMergeCollection(root, options);
      if (mergeCollection == null)
        throw new InvalidOperationException("Parent must create container.");
      DataValueCollectionBase<DataValueBase> valueCollectionBase = mergeCollection.Items.OfType<DataValueCollectionBase<DataValueBase>>().Where<DataValueCollectionBase<DataValueBase>>(c => this.Identifier.IsCollection(c)).FirstOrDefault<DataValueCollectionBase<DataValueBase>>();
      if (valueCollectionBase == null) {
        valueCollectionBase = this.CreateCollection((options & StandardFascadeMergeOptions.SetInfoName) == StandardFascadeMergeOptions.SetInfoName);
        mergeCollection.Items.Add(valueCollectionBase);
      }
      return valueCollectionBase;
    }

    /// <summary>
    /// Picks the instance source in order: this node's Factory, then Identifier.Factory, then
    /// CollectionType. Id is always copied from Identifier. Name is set only when setName is true
    /// and the identifier's Name is non-empty, so containers created by GetCurrentCollection keep
    /// the Name the new instance already has.
    /// </summary>
    protected virtual DataValueCollectionBase<DataValueBase> CreateCollection(bool setName) {
      DataValueCollectionBase<DataValueBase> collectionBase;
      if (this.Factory != null)
        collectionBase = this.Factory(this.Identifier);
      else if (this.Identifier.Factory != null)
        collectionBase = this.Identifier.Factory(this.Identifier);
      else
        collectionBase = (DataValueCollectionBase<DataValueBase>) Activator.CreateInstance(this.CollectionType);
      collectionBase.Id = this.Identifier.Id;
      if (setName && !string.IsNullOrEmpty(this.Identifier.Name))
        collectionBase.Name = this.Identifier.Name;
      return collectionBase;
    }

    /// <summary>
    /// Pairs a container found during the descendant descent with the top-level collection it was
    /// reached from.
    /// </summary>
    private class CursorContext {
      public DataValueCollectionBase<DataValueBase> Root;
      public DataValueCollectionBase<DataValueBase> Collection;
    }
  }
}
