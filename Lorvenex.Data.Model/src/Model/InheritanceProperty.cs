/*
 * A named slot inside a property collection. An InheritanceProperty stores no value itself; it
 * finds, creates, clears and merges DataValueBase values in its ParentCollection, keyed by its
 * Identifier. The base methods call virtual hooks (CreatePropertyInternal, OnSetDefault, OnMerge
 * and others) whose defaults do nothing or refuse. InheritancePropertyBool supplies a
 * DataValueBool and a default value, so it can create values. Changes are reported to local
 * listeners, to the collection's Root and, through the rootless path, to the owning fascade.
 */
using System;

namespace Lorvenex.Data.Model
{
    // Properties

    /// <summary>
    /// Property kinds:
    ///    - node's own property
    ///    - node's property collection
    /// </summary>
    public class InheritanceProperty : Lorvenex.Data.Util.NotificationObject
    {
        private PropertyIdentifier _Identifier;

        /// <summary>
        /// Родительская колекция этого свойства
        /// </summary>
        public InheritancePropertyCollection ParentCollection { get; private set; }

        /// <summary>
        /// Родительский фасад
        /// </summary>
        public InheritanceFascadeBase Parent { get; private set; }

        /// <summary>
        /// Название свойства
        /// </summary>
        public string Caption { get; internal set; }

        /// <summary>
        /// Наименование группы
        /// </summary>
        public string GroupName { get; private set; }

        /// <summary>
        /// Краткое наименование
        /// </summary>
        public string ShortName { get; private set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; private set; }

        // Constructor
        public InheritanceProperty(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier)
        {
            // The collection and the identifier are both required, and a null for either throws
            // before any field is set.
            if (parentCollection == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }
            ParentCollection = parentCollection;
            _Identifier = identifier;
            // In this constructor the owning fascade is always the collection's fascade.
            Parent = parentCollection.Fascade;
            Caption = identifier.Caption;
            ShortName = identifier.ShortName;
            GroupName = identifier.GroupName;
            Description = identifier.Description;
        }

        public InheritanceProperty(InheritanceFascadeBase parent,
             InheritancePropertyCollection parentCollection, PropertyIdentifier identifier)
        {
            if (parentCollection == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }
            ParentCollection = parentCollection;
            _Identifier = identifier;
            // Here an explicit owner fascade can replace the collection's fascade. Passing null
            // falls back to the collection's fascade, as in the other constructor.
            if (parent != null)
            {
                Parent = parent;
            }
            else
            {
                Parent = parentCollection.Fascade;
            }
            Caption = identifier.Caption;
            ShortName = identifier.ShortName;
            GroupName = identifier.GroupName;
            Description = identifier.Description;
        }

        // Public methods
        public bool HasCurrentValueForRoot(DataValueCollectionBase<DataValueBase> root)
        {
            // Looks in one given root. CurrentValue and HasCurrentValue use the overload without a
            // root.
            return ParentCollection.FindCurrentProperty<DataValueBase>(Identifier, root) != null;
        }

        // Public accessors

        /// <summary>
        /// Текущее значение
        /// </summary>
        public DataValueBase CurrentValue
        {
            get
            {
                return ParentCollection.FindCurrentProperty(Identifier);
            }
        }

        /// <summary>
        /// Получить текущее значение
        /// </summary>
        public DataValueBase GetCurrentValue(DataValueCollectionBase<DataValueBase> root)
        {
            return ParentCollection.FindCurrentProperty<DataValueBase>(Identifier, root);
        }

        /// <summary>
        /// Есть ли текущее значение
        /// </summary>
        public bool HasCurrentValue
        {
            get
            {
                return ParentCollection.FindCurrentProperty(Identifier) != null;
            }
        }

        /// <summary>
        /// Знак о наличии значения
        /// </summary>
        public bool HasValue
        {
            get
            {
                // Unlike HasCurrentValue, this asks GetBackProperty, which is the lookup
                // InheritancePropertyBool.Value reads from.
                return ParentCollection.GetBackProperty<DataValueBase>(Identifier) != null;
            }
        }

        /// <summary>
        /// Идентификатор свойства
        /// </summary>
        public PropertyIdentifier Identifier
        {
            get
            {
                return _Identifier;
            }
            set
            {
                // Assigning the identifier already held returns early, with no change event and no
                // OnIdentifierChanged call.
                if (value == _Identifier)
                {
                    return;
                }

                // The previous identifier is kept so that OnIdentifierChanged receives both the
                // old and the new value after the event is raised.
                var prev = _Identifier;
                _Identifier = value;
                if (HasPropertyChangedHandler)
                {
                    RaisePropertyChanged(() => Identifier);
                }
                OnIdentifierChanged(prev, value);
            }
        }


        /// <summary>
        /// Метод для создания свойства дочерними классами
        /// </summary>
        /// <returns>Данные свойства</returns>
        public DataValueBase CreateProperty()
        {
            // The base CreatePropertyInternal returns null, so calling CreateProperty on a plain
            // InheritanceProperty always throws. Subclasses must override it. OnPropertyCreated
            // then stamps the new value with this property's Id.
            var res = CreatePropertyInternal();
            if (res == null)
            {
                throw new InvalidOperationException();
            }
            OnPropertyCreated(res);
            return res;
        }

        /// <summary>
        /// Removes the current value, builds a fresh one and adds it only if OnSetDefault returns
        /// true. Because the base OnSetDefault returns false, the base class leaves the property
        /// with no current value.
        /// </summary>
        public virtual void MakeDefault(InheritanceFascadeBase item)
        {
            ClearCurrent();
            var prop = CreateProperty();
            if (OnSetDefault(prop))
            {
                ParentCollection.AddCurrentProperty(prop);
            }
        }

        /// <summary>
        /// Same sequence, limited to one root: clear there, build, and add there only if
        /// OnSetDefault accepts the value.
        /// </summary>
        public virtual void MakeDefault(InheritanceFascadeBase item, DataValueCollectionBase<DataValueBase> root)
        {
            ClearCurrent(root);
            var prop = CreateProperty();
            if (OnSetDefault(prop))
            {
                ParentCollection.AddCurrentProperty(prop, root);
            }
        }

        internal virtual void MakeStandardForGroup(InheritanceFascadeBase item)
        {
            // Nothing to do by default
        }

        /// <summary>
        /// Builds a new value, names it when the SetInfoName flag is set and the identifier has a
        /// Name, lets OnMerge fill it, and hands it to the collection as the merge value for this
        /// standard. Example: for a bool property whose Value is true, a new DataValueBool holding
        /// true is added.
        /// </summary>
        public void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            if (!OnCanMerge(standard, type, options))
            {
                return;
            }
            var val = CreateProperty();
            if (val != null && (options & StandardFascadeMergeOptions.SetInfoName) == StandardFascadeMergeOptions.SetInfoName
                && !string.IsNullOrEmpty(Identifier.Name))
            {
                val.Name = Identifier.Name;
            }
            OnMerge(val, type);
            ParentCollection.AddMergeProperty(standard, val, options);
        }

        // Property modifiers
        public virtual void ClearCurrent()
        {
            // An Empty identifier has nothing to remove, so the method returns without notifying.
            if (Identifier == PropertyIdentifier.Empty)
            {
                return;
            }
            // Notifies only when the collection reports that something was removed.
            if (ParentCollection.RemoveCurrentProperty(Identifier, this))
            {
                OnPropertyChanged("Value");
            }
        }

        public virtual void ClearCurrent(DataValueCollectionBase<DataValueBase> root)
        {
            if (Identifier == PropertyIdentifier.Empty)
            {
                return;
            }
            // Unlike the rootless overload, this one notifies whether or not anything was removed.
            // The notice goes through the rootless OnPropertyChanged, so the owning fascade is
            // informed too.
            ParentCollection.RemoveCurrentProperty(Identifier, this, root);
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// The collection removes values from the fascade's descendants, and then the hook lets
        /// subclasses react using the same identifier.
        /// </summary>
        public virtual void ClearDescendantsWithCurrent(InheritanceFascadeBase item)
        {
            // Собственно, почистили
            ParentCollection.RemoveDescendantsWithCurrentProperty(item, this, Identifier);
            // Уведомим окружающих
            OnClearDescendantsWithCurrent(Identifier);
        }

        public string GetPath()
        {
            // Joins the collection path and the identifier Name with a backslash. Example:
            // collection path "Scale" and Name "Factor" give "Scale\Factor".
            return ParentCollection.GetPath() + "\\" + Identifier.Name;
        }

        // Virtual methods
        protected virtual DataValueBase CreatePropertyInternal()
        {
            return null;
        }

        protected virtual void OnPropertyCreated(DataValueBase property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            // Every value produced by CreateProperty carries this property's Id. An override that
            // skips calling base loses this step.
            property.Id = Identifier.Id;
        }

        protected virtual bool OnSetDefault(DataValueBase property)
        {
            // Nothing to do by default
            return false;
        }

        protected virtual void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            // Nothing to do by default
        }


        /// <summary>
        /// Вызванное свойстов было изменено
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Notification order is local listeners (only if any are attached), then the
            // collection's Root, then the owning fascade's OnInheritancePropertyChanged.
            if (HasPropertyChangedHandler)
            {
                RaisePropertyChanged(propertyName);
            }
            ParentCollection.Root.OnPropertyChanged(this, propertyName);
            // Щкласс владелец - сообщим об изменении
            if (Parent != null)
            {
                Parent.OnInheritancePropertyChanged(this, propertyName);
            }
        }

        /// <summary>
        /// Вызванное свойстов было изменено
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName, DataValueCollectionBase<DataValueBase> root)
        {
            if (HasPropertyChangedHandler)
            {
                RaisePropertyChanged(propertyName);
            }
            // The per-root variant reports to the Root with that root but does not call the owning
            // fascade.
            ParentCollection.Root.OnPropertyChanged(this, propertyName, root);
        }

        protected virtual void OnIdentifierChanged(PropertyIdentifier prev, PropertyIdentifier current)
        {
            // Nothing to do by default
        }

        protected virtual void OnClearDescendantsWithCurrent(PropertyIdentifier identifier)
        {
            // Nothing to do by default
        }

        protected virtual bool OnCanMerge(Standard standard, StandardFascadeMergeType mergeType, StandardFascadeMergeOptions options)
        {
            return true;
        }
    }

    /// <summary>
    /// Bool property
    /// </summary>
    public class InheritancePropertyBool : InheritanceProperty
    {
        /// <summary>
        /// Used both when no stored value exists and as the value that MakeDefault writes.
        /// </summary>
        public bool DefaultValue { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parentCollection">Коллекциф</param>
        /// <param name="identifier">Идетификатор</param>
        public InheritancePropertyBool(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, bool defaultValue)
            : base(parentCollection, identifier)
        {
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Конструктор, нужен родитель
        /// </summary>
        /// <param name="parent">Владелец свойства, нужен для обновления цвета фона</param>
        /// <param name="parentCollection">Коллекциф</param>
        /// <param name="identifier">Идетификатор</param>
        public InheritancePropertyBool(InheritanceFascadeBase parent,
            InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, bool defaultValue)
            : base(parent, parentCollection, identifier)
        {
            DefaultValue = defaultValue;
        }

        // Properties
        public virtual bool Value
        {
            get
            {
                // Получим свойство
                var prop = ParentCollection.GetBackProperty<DataValueBool>(Identifier);
                // With no stored value, the read is logged through ModelGuard and DefaultValue is
                // returned, so the getter never fails for a missing value.
                if (prop == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    return DefaultValue;
                }
                return prop.Value;
            }
            set
            {
                // A plain assignment writes to the current collection without a standard.
                SetValue(value, null);
            }
        }

        internal virtual void SetValue(bool value, Standard root)
        {
            // Writing with an Empty identifier throws, whereas clearing with one returns silently.
            if (Identifier == PropertyIdentifier.Empty)
            {
                throw new InvalidOperationException();
            }
            // Получим свойство
            var prop = root == null
                ? ParentCollection.GetOrCreateCurrentProperty<DataValueBool>(this, Identifier)
                : ParentCollection.GetOrCreateCurrentProperty<DataValueBool>(this, Identifier, root);
            // GetOrCreateCurrentProperty ensures a DataValueBool exists, either in the current
            // collection or in the given standard, before the value is written.
            prop.Value = value;
            // With a standard, the root-specific notification is used, so the owning fascade's
            // OnInheritancePropertyChanged is not called.
            if (root != null)
            {
                OnPropertyChanged("Value", root);
            }
            else
            {
                OnPropertyChanged("Value");
            }
        }

        // Virtual methods
        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueBool();
        }

        /// <summary>
        /// Copies the effective Value, meaning the stored value or DefaultValue. Example: with no
        /// stored value and DefaultValue false, the merged value is false.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            var val = (DataValueBool)property;
            val.Value = Value;
        }

        /// <summary>
        /// Returning true makes MakeDefault add the new value holding DefaultValue, unlike the base
        /// class, which adds nothing.
        /// </summary>
        protected override bool OnSetDefault(DataValueBase property)
        {
            var source = (DataValueBool)property;
            source.Value = DefaultValue;
            return true;
        }
    }
}
