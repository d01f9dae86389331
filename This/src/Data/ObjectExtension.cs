/*
 * Wraps one origin object so UI code sees extra, descriptor-defined properties beside it, exposing
 * them through ICustomTypeDescriptor and raising PropertyChanged for them. Values of extensible
 * properties are cached in a dictionary, and the origin's own change events arrive through a weak
 * listener. They are re-raised together with every dependent property, whose cached value is
 * dropped. Each extension sits in an ObjectExtensionCollection, and parent, ancestor, tree-level
 * and root lookups walk that collection chain. The collection calls Adding and Removing to keep
 * selection and expansion state in step, and validator results feed IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using This.Internal;

namespace This.Data
{
    /// <summary>
    /// 通过本类实现扩展属性采集
    /// </summary>
    /// <typeparam name="T">被扩展的类型</typeparam>
    public class ObjectExtension<T> : IObjectExtension<T>, IObjectExtension, ICustomTypeDescriptor, INotifyPropertyChanged, INotifyItemInCollection, IDataErrorInfo, IObjectExtensionInternal, IWeakEventListener
    {
        /// <summary>
        /// Cached values of extensible properties, keyed by the descriptor's hash code rather than
        /// the descriptor itself, so descriptors reporting equal hash codes share one slot. Created
        /// on first write; null means nothing is cached.
        /// </summary>
        private Dictionary<int, object> extensionValues = null;

        /// <summary>
        /// Errors set from outside through SetValidationError, one per property name; reset to null
        /// whenever it would be empty.
        /// </summary>
        private Dictionary<string, ValidationResult> validationErrorsForProperties;

        /// <summary>
        /// Validator errors grouped by non-empty property name, rebuilt by InitValidationErrors;
        /// null when there are none.
        /// </summary>
        private Dictionary<string, ValidationResult> validationErrors;

        /// <summary>
        /// Validator errors whose PropertyName is null, merged into one result; null when there are
        /// none. The IDataErrorInfo members do not read it.
        /// </summary>
        private ValidationResult validationError;

        /// <summary>
        /// 是否有拥有子项，主要用于UI显示
        /// </summary>
        public bool HasChildren { get; private set; }

        /// <summary>
        /// 数据扩展描述器
        /// </summary>
        internal ObjectExtensionDescriptor<T> Descriptor { get; set; }

        /// <summary>
        /// 当前对象拥有的扩展集合的父集合
        /// </summary>
        /// <remarks>
        /// 主要用于把子集数据扩展收集到一个大集合中去
        /// </remarks>
        internal ObjectExtensionCollection Collection { get; set; }

        /// <summary>
        /// 被扩展的对象
        /// </summary>
        public T Origin { get; private set; }

        /// <summary>
        /// 属性变化事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 需要被继承的构造函数
        /// </summary>
        protected ObjectExtension()
        {

        }

        /// <summary>
        /// 通过指定的描述器和对象生成一个扩展
        /// </summary>
        /// <param name="descriptor">描述器</param>
        /// <param name="origin">对象</param>
        public ObjectExtension(ObjectExtensionDescriptor<T> descriptor, T origin)
        {
            Guard.ThrowArgumentNullException(descriptor);

            // Construct rejects a null origin. Derived types built with the protected
            // parameterless constructor must call Construct themselves, since most members
            // dereference Descriptor.
            Construct(descriptor, origin);
        }

        /// <summary>
        /// 数据验证
        /// </summary>
        public Dictionary<string, ValidationResult> GetValidationErrors()
        {
            // Errors from all validators are grouped by property name, so several validators
            // failing the same property give one merged ValidationResult. Object-level errors may
            // have a null PropertyName, and they are grouped under an empty key.
            return this.Descriptor.Validators
                                      .SelectMany(v => v.Validate(this.Origin).Errors)
                                      .ToList()
                                      .GroupBy(e => e.PropertyName ?? string.Empty)
                                      .ToDictionary(e => e.Key, e => new ValidationResult(e));
        }

        /// <summary>
        /// 当前节点在树中的层级
        /// </summary>
        public int TreeLevel
        {
            // Counts the collections above this item that have a parent. An item in a root
            // collection is level 0. For an item in a child collection of the root, the loop adds
            // 1 for that child collection, then reaches the root without adding, giving 1.
            get
            {
                // The level is computed on first read and then kept; nothing in this class clears
                // it, so an item first read while its Collection is null keeps level 0.
                if (!this.treeLevel.HasValue)
                {
                    this.treeLevel = 0;

                    var collection = this.Collection;

                    while (collection != null)
                    {
                        if (collection.ParentCollection != null)
                        {
                            this.treeLevel = this.treeLevel.Value + 1;
                        }

                        collection = collection.ParentCollection;
                    }
                }

                return this.treeLevel.Value;
            }
        }
        private int? treeLevel = null;

        /// <summary>
        /// Returns the origin as object so ancestor walks over IObjectExtension can test it against
        /// a type.
        /// </summary>
        public object GetSourceItem()
        {
            return this.Origin;
        }

        /// <summary>
        /// 通知属性变化
        /// </summary>
        public void RefreshProperties()
        {
            // A null property name tells WPF bindings that every property changed. The cached
            // values are dropped before the event, not after it.
            foreach (var descriptor in this.GetDescriptorInternal().GetExtensibleDescriptors())
            {
                if (descriptor.CacheValue)
                {
                    if (this.extensionValues != null && this.extensionValues.ContainsKey(descriptor.GetHashCode()))
                    {
                        this.extensionValues.Remove(descriptor.GetHashCode());
                    }
                }
            }

            this.RaisePropertyChanged(null);
        }

        /// <summary>
        /// 刷新一个指定的属性
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public void RefreshProperty(string name)
        {
            // Only descriptors whose name matches exactly lose their cache; the change is raised
            // for the name even when no descriptor matches.
            foreach (var descriptor in this.GetDescriptorInternal().GetExtensibleDescriptors().Where(d => d.Name == name).ToList())
            {
                if (descriptor.CacheValue)
                {
                    if (this.extensionValues != null && this.extensionValues.ContainsKey(descriptor.GetHashCode()))
                    {
                        this.extensionValues.Remove(descriptor.GetHashCode());
                    }
                }
            }

            this.RaisePropertyChanged(name);
        }

        /// <summary>
        /// 获取属性的值
        /// </summary>
        /// <param name="name">属性名称</param>
        public PropertyType GetPropertyValue<PropertyType>(string name)
        {
            // Looks the property up by exact name in the same descriptor list that data binding
            // sees through ICustomTypeDescriptor.
            var propertyDescriptor = ((ICustomTypeDescriptor)this).GetProperties()
                        .ForLinq()
                        .OfType<PropertyDescriptor>()
                        .FirstOrDefault(f => f.Name == name);

            if (propertyDescriptor == null)
            {
                return default;
            }

            var value = propertyDescriptor.GetValue(this);

            // A missing property and a value of another type both give default; for example an int
            // property read as long returns 0, because a boxed int is not a long.
            if (value is PropertyType t)
            {
                return t;
            }

            return default;
        }

        /// <summary>
        /// 获取所有的子数据
        /// </summary>
        public virtual IEnumerable<IObjectExtension> GetChildren()
        {
            // The collection descriptors are queried only when the sequence is enumerated, and
            // again on each enumeration; descriptors returning null children are skipped.
            var collectionDescriptors = this.GetDescriptorInternal()
                                          .GetExtensibleDescriptors()
                                          .OfType<ICollectionExtensiblePropertyDescriptor>();

            foreach (var descriptor in collectionDescriptors)
            {
                var children = descriptor.GetChildren(this);

                if (children != null)
                {
                    foreach (var child in children)
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// 获取描述器
        /// </summary>
        public IObjectExtensionDescriptor GetDescriptor()
        {
            return this.Descriptor;
        }

        /// <summary>
        /// 获取所在的集合
        /// </summary>
        public ObjectExtensionCollection GetCollection()
        {
            return this.Collection;
        }

        /// <summary>
        /// 获取子级集合
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ObjectExtensionCollection> GetChildrenCollections()
        {
            // Unlike GetChildren, this builds the list eagerly, leaving out descriptors that
            // return no collection.
            var now = new List<ObjectExtensionCollection>();

            foreach (var descriptor in this.GetDescriptorInternal()
                                          .GetExtensibleDescriptors()
                                          .OfType<ICollectionExtensiblePropertyDescriptor>())
            {
                var collection = descriptor.GetCollection(this);

                if (collection != null)
                {
                    now.Add(collection);
                }
            }

            return now;
        }

        /// <summary>
        /// 获取父数据
        /// </summary>
        public IObjectExtension GetParent()
        {
            // An item outside any collection has no parent.
            if (this.Collection == null)
            {
                return null;
            }

            return this.Collection.Parent;
        }

        /// <summary>
        /// 判断是否为后代的数据
        /// </summary>
        /// <param name="item">判断的数据</param>
        public bool IsDescendant(IObjectExtension item)
        {
            if (item == null)
            {
                return false;
            }

            // The walk starts at the item's parent, so an item is never its own descendant; the
            // comparison is by reference.
            var parent = item.GetParent();

            while (parent != null)
            {
                if (parent == this)
                {
                    return true;
                }

                parent = parent.GetParent();
            }

            return false;
        }

        /// <summary>
        /// 判断是否为后代的数据，其中Extension的Origin == model
        /// </summary>
        /// <param name="model">判断的数据</param>
        public bool IsDescendant(object model)
        {
            if (model == null)
            {
                return false;
            }

            // Only this item's own child collections are asked for an extension wrapping model;
            // the first non-null answer is then confirmed through its parent chain.
            var modelExtension = this.GetChildrenCollections()
                                     .Select(c => c.GetObjectExtension(model))
                                     .FirstOrDefault(c => c != null);

            if (modelExtension == null)
            {
                return false;
            }

            return this.IsDescendant(modelExtension);
        }

        /// <summary>
        /// (递归)获取祖宗或则自己的原始数据
        /// </summary>
        /// <typeparam name="R">原始数据类型</typeparam>
        public R GetAncestorOrSelf<R>()
        {
            // Unlike GetAncestor, the walk starts at this item, so its own origin is returned when
            // it matches R; default(R) is returned if nothing on the chain matches.
            var extension = this as IObjectExtension;

            while (extension != null)
            {
                var origin = extension.GetSourceItem();

                if (origin is R r)
                {
                    return r;
                }
                else
                {
                    extension = extension.GetParent();
                }
            }

            return default(R);
        }

        /// <summary>
        /// (递归)获取祖宗或则自己
        /// </summary>
        /// <typeparam name="R">原始数据类型</typeparam>
        public IObjectExtension GetAncestorOrSelfExtension<R>()
        {
            // Same walk as GetAncestorOrSelf, but it returns the matching extension instead of its
            // origin, and null when none matches.
            var extension = this as IObjectExtension;

            while (extension != null)
            {
                var origin = extension.GetSourceItem();

                if (origin is R r)
                {
                    return extension;
                }
                else
                {
                    extension = extension.GetParent();
                }
            }

            return null;
        }

        public W GetAncestorOrSelfExtension<R, W>()
        {
            var extension = this as IObjectExtension;

            while (extension != null)
            {
                var origin = extension.GetSourceItem();

                // A level whose origin matches R but whose extension is not a W does not end the
                // walk; the search continues with its parent.
                if (origin is R r)
                {
                    if (extension is W w)
                    {
                        return w;
                    }
                }
                
                extension = extension.GetParent();
            }

            return default(W);
        }

        /// <summary>
        /// 获取第一个祖宗的原始数据
        /// </summary>
        /// <typeparam name="R">数据类型</typeparam>
        public R GetAncestor<R>()
        {
            // Starts at the parent, so this item's own origin is never returned.
            var parent = this.GetParent();

            while (parent != null)
            {
                var origin = parent.GetSourceItem();

                if (origin is R)
                {
                    return (R)origin;
                }
                else
                {
                    parent = parent.GetParent();
                }
            }

            return default(R);
        }

        public IObjectExtension GetAncestorExtension<R>()
        {
            var parent = this.GetParent();

            while (parent != null)
            {
                var origin = parent.GetSourceItem();

                if (origin is R)
                {
                    return parent;
                }
                else
                {
                    parent = parent.GetParent();
                }
            }

            return null;
        }

        public W GetAncestorExtension<R, W>()
        {
            var parent = this.GetParent();

            while (parent != null)
            {
                var origin = parent.GetSourceItem();

                // Same rule as GetAncestorOrSelfExtension with two type arguments, but this item
                // itself is skipped.
                if (origin is R r)
                {
                    if (parent is W w)
                    {
                        return w;
                    }
                }

                parent = parent.GetParent();
            }

            return default(W);
        }

        internal void Construct(ObjectExtensionDescriptor<T> descriptor, T origin)
        {
            // Only the origin is checked here; the public constructor checks the descriptor.
            Guard.ThrowArgumentNullException(origin);

            this.Descriptor = descriptor;
            this.Origin = origin;

            //对数据监听数据变化，当数据变化以后，对数据进行通知
            var notifyObject = origin as INotifyPropertyChanged;

            if (notifyObject != null)
            {
                // The weak event manager with an empty property name delivers every property
                // change of the origin, and the origin's event does not keep this extension alive.
                PropertyChangedEventManager.AddListener(notifyObject, this, string.Empty);
            }
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Weak events reach this method from the PropertyChangedEventManager subscription,
            // hence the cast; returning true reports the event as handled.
            this.OnOriginPropertyChanged(sender, (PropertyChangedEventArgs)e);

            return true;
        }

        internal void SetExtensionValue<V>(ExtensiblePropertyDescriptor descriptor, V value, bool withRaisePropertyChange)
        {
            Guard.ThrowArgumentNullException(descriptor);

            if (this.extensionValues == null)
            {
                this.extensionValues = new Dictionary<int, object>();
            }

            // Overwrites any earlier value stored for the same hash code.
            this.extensionValues[descriptor.GetHashCode()] = value;

            if (withRaisePropertyChange)
            {
                // Raising goes through OnOriginPropertyChanged, so properties depending on this
                // one also lose their cached values and are announced.
                this.OnOriginPropertyChanged(this, new PropertyChangedEventArgs(descriptor.Name));
            }
        }

        internal V GetExtensionValue<V>(ExtensiblePropertyDescriptor descriptor, V defaultValue)
        {
            Guard.ThrowArgumentNullException(descriptor);

            if (this.extensionValues == null)
            {
                return defaultValue;
            }

            object value = null;

            // A missing entry yields defaultValue, while a stored value of another type makes the
            // cast throw.
            if (!this.extensionValues.TryGetValue(descriptor.GetHashCode(), out value))
            {
                return defaultValue;
            }

            return (V)value;
        }

        internal bool HasExtensionValue<V>(ExtensiblePropertyDescriptor descriptor)
        {
            Guard.ThrowArgumentNullException(descriptor);

            //如果对象的属性集为null，那么直接返回
            if (this.extensionValues == null)
            {
                return false;
            }

            return this.extensionValues.ContainsKey(descriptor.GetHashCode());
        }

        internal void RaisePropertyChanged(string name)
        {
            // A null name is passed on as is, and bindings read it as all properties changed.
            this.OnOriginPropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        internal SelectionOperator GetSelectorOperator()
        {
            // Selection and expansion operators belong to the root collection, so an item outside
            // any collection gets null.
            var rootCollection = ((IObjectExtensionInternal)this).GetRootCollection();

            if (rootCollection == null)
            {
                return null;
            }

            return rootCollection.SelectionOperator;
        }

        internal ExpandableOperator GetExpandableOperator()
        {
            var rootCollection = ((IObjectExtensionInternal)this).GetRootCollection();

            if (rootCollection == null)
            {
                return null;
            }

            return rootCollection.ExpandableOperator;
        }

        internal IObjectExtensionDescriptorInternal GetDescriptorInternal()
        {
            // Freeze is called on every access before the descriptor is handed out; GetDescriptor
            // returns the descriptor without this call.
            this.Descriptor.Freeze();

            return this.Descriptor;
        }

        private void OnOriginPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Dependent cached values are dropped whether or not anything is subscribed.
            {
                // The event is re-raised with this extension as sender, whether the change came
                // from the origin or from this class.
                this.PropertyChanged?.Invoke(this, e);

                //通知链接到本数据的属性的数据变化
                var dependencies = this.GetDescriptorInternal().GetDependencies(e.PropertyName);

                // A dependent's cache is dropped before its own change is raised, so a handler
                // reading it does not get the cached value.
                foreach (var dependency in dependencies)
                {
                    if (dependency.CacheValue)
                    {
                        if (this.extensionValues != null && this.extensionValues.ContainsKey(dependency.GetHashCode()))
                        {
                            this.extensionValues.Remove(dependency.GetHashCode());
                        }
                    }

                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(dependency.Name));
                }
            }
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // Each ICustomTypeDescriptor member forwards to the frozen descriptor, so type
            // metadata comes from the descriptor rather than from the origin's type.
            return (this as IObjectExtensionInternal).GetDescriptorInternal().GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((IObjectExtensionInternal)this).GetDescriptorInternal().GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Returns the extension, not the origin, so property descriptors receive the extension
            // as their component.
            return this;
        }

        void INotifyItemInCollection.Removing(object collection, bool deleted)
        {
            // Selection is cleared on both the item's selectable property and the root selection
            // operator, whether the item is deleted or only moved.
            var descriptorInternal = ((IObjectExtensionInternal)this).GetDescriptorInternal();

            //进行删除选中状态的管理
            if (descriptorInternal.SelectablePropertyDescriptor != null &&
               descriptorInternal.SelectablePropertyDescriptor.IsSelected(this))
            {
                descriptorInternal.SelectablePropertyDescriptor.SetSelected(this, false);
            }

            var selectionOperator = GetSelectorOperator();

            if (selectionOperator != null)
            {
                selectionOperator.SetState(this, false);
            }

            //进行是否删除的状态的管理
            if (deleted)
            {
                //如果被删除，那么就退出节点操作
                if (descriptorInternal.ExpandablePropertyDescriptor != null &&
                    descriptorInternal.ExpandablePropertyDescriptor.IsExpanded(this))
                {
                    // A deleted item also loses its expanded state, both on its own property and
                    // in the root operator.
                    descriptorInternal.ExpandablePropertyDescriptor.SetExpanded(this, false);
                }

                var expandableOperator = GetExpandableOperator();

                if (expandableOperator != null)
                {
                    expandableOperator.SetState(this, false);
                }
            }
            else
            {
                //如果不是删除，那么可能是被移动
                var expandableOperator = GetExpandableOperator();

                if (expandableOperator != null)
                {
                    // A moved item is only tree-collapsed here; Adding calls TreeExpand again when
                    // the item is not new and GetState still reports it expanded.
                    expandableOperator.TreeCollapse(this);
                }
            }
        }

        void INotifyItemInCollection.Adding(object collection, bool newItem)
        {
            // The item's own selectable and expandable properties are initialized first, then the
            // root collection's operators.
            var descriptorInternal = ((IObjectExtensionInternal)this).GetDescriptorInternal();

            //进行选中状态的管理
            if (descriptorInternal.SelectablePropertyDescriptor != null)
            {
                descriptorInternal.SelectablePropertyDescriptor.InitSelected(this);
            }

            var selectionOperator = GetSelectorOperator();

            if (selectionOperator != null)
            {
                selectionOperator.InitSelected(this);
            }

            //进行扩展的管理
            if (descriptorInternal.ExpandablePropertyDescriptor != null)
            {
                descriptorInternal.ExpandablePropertyDescriptor.InitExpanded(this);
            }

            var expandableOperator = GetExpandableOperator();

            if (expandableOperator != null)
            {
                expandableOperator.InitExpanded(this);

                //如果处于扩展状态，而且不是新添加的数据条目，那么就应该是被移动以后的数据，所以需要重新扩展显示子集
                if (!newItem && expandableOperator.GetState(this))
                {
                    expandableOperator.TreeExpand(this);
                }
            }
        }

        /// <summary>
        /// Object-level errors are not reported here; this always returns null.
        /// </summary>
        string IDataErrorInfo.Error => null;

        string IDataErrorInfo.this[string property]
        {
            get
            {
                // Nothing is reported for a null or empty property name, or when neither error
                // store exists.
                if ((this.validationErrorsForProperties == null && this.validationErrors == null) ||
                    string.IsNullOrEmpty(property))
                {
                    return null;
                }

                ValidationResult errorForProperty = null;
                this.validationErrorsForProperties?.TryGetValue(property, out errorForProperty);

                ValidationResult error = null;
                this.validationErrors?.TryGetValue(property, out error);

                // Both sources for the property are merged, so an externally set error and a
                // validator error on the same name give one combined result; null is returned when
                // that result is valid.
                var mergedResult = new ValidationResult(new ValidationResult[] { errorForProperty, error}
                       .Where(i => i != null));

                if (mergedResult.IsValid)
                {
                    return null;
                }

                return mergedResult.ToString();
            }
        }

        /// <summary>
        /// 获取一个检验的结果
        /// </summary>
        internal ValidationResult GetValidationError(string propertyName)
        {
            ValidationResult error = null;

            // Only externally set errors are consulted; when that store exists, a null
            // propertyName makes the dictionary lookup throw.
            this.validationErrorsForProperties?.TryGetValue(propertyName, out error);

            return error;
        }

        internal void SetValidationError(PropertyDescriptor propertyDescriptor, string propertyName, ValidationResult error, bool withReject = false)
        {
            // An invalid error is stored under propertyName; a null or valid one removes the
            // entry, and the store goes back to null once empty.
            if (error != null || this.validationErrorsForProperties != null)
            {
                //如果有错误信息
                if (error != null && !error.IsValid)
                {
                    if (this.validationErrorsForProperties == null)
                    {
                        this.validationErrorsForProperties = new Dictionary<string, ValidationResult>();
                    }

                    this.validationErrorsForProperties[propertyName] = error;
                }
                else if (this.validationErrorsForProperties != null)
                {
                    //如果没有错误
                    if (this.validationErrorsForProperties.ContainsKey(propertyName))
                    {
                        this.validationErrorsForProperties.Remove(propertyName);
                    }

                    if (!this.validationErrorsForProperties.Any())
                    {
                        this.validationErrorsForProperties = null;
                    }
                }
            }

            // Validators are rerun after every call, even when the stored errors did not change.
            this.InitValidationErrors(withReject, propertyName);
        }

        public void InitValidationErrors()
        {
            this.InitValidationErrors(false, null);
        }

        private void InitValidationErrors(bool withReject, string propertyName)
        {
            // Each validator runs against the origin and the errors are collected once. With
            // withReject, validator errors for propertyName are left out, so SetValidationError(d,
            // "Age", e, true) keeps e as the only error on Age.
            var validationErrors = this.Descriptor.Validators
                                        .SelectMany(v => v.Validate(this.Origin).Errors)
                                        .ToList();

            //整体的错误
            this.validationErrors = validationErrors.Where(e => !string.IsNullOrEmpty(e.PropertyName) && (!withReject || e.PropertyName != propertyName))
                                   .GroupBy(e => e.PropertyName)
                                   .ToDictionary(e => e.Key, e => new ValidationResult(e));

            if (!this.validationErrors.Any())
            {
                this.validationErrors = null;
            }

            //对象的错误
            this.validationError = new ValidationResult(validationErrors.Where(e => e.PropertyName == null));

            // Errors with an empty but non-null PropertyName land in neither the property groups
            // nor this object-level result.
            if (!this.validationError.Errors.Any())
            {
                this.validationError = null;
            }
        }

        /// <summary>
        /// Climbs ParentCollection recursively and returns the topmost collection; null when the
        /// item has no collection.
        /// </summary>
        private ObjectExtensionCollection GetRootCollection(ObjectExtensionCollection collection)
        {
            if (collection == null)
            {
                return null;
            }

            if (collection.ParentCollection == null)
            {
                return collection;
            }
            else
            {
                return GetRootCollection(collection.ParentCollection);
            }
        }

        ObjectExtensionCollection IObjectExtensionInternal.GetRootCollection()
        {
            return this.GetRootCollection(this.Collection);
        }

        IObjectExtensionDescriptorInternal IObjectExtensionInternal.GetDescriptorInternal()
        {
            return this.GetDescriptorInternal();
        }

        void IObjectExtensionInternal.UpdateHasChildren(bool hasChildren)
        {
            // HasChildren changes only here, and the change is announced through the same path as
            // other properties, dependents included.
            this.HasChildren = hasChildren;
            this.RaisePropertyChanged("HasChildren");
        }

        void IObjectExtensionInternal.ForceChildren()
        {
            var collectionDescriptors = this.GetDescriptorInternal()
                                          .GetExtensibleDescriptors()
                                          .OfType<ICollectionExtensiblePropertyDescriptor>();

            foreach (var descriptor in collectionDescriptors)
            {
                // Each descriptor is asked for its children only for what that call does; the
                // returned sequences are discarded.
                var collection = descriptor.GetChildren(this);
            }
        }

        void IObjectExtensionInternal.RefreshChildrenCollection()
        {
            var collectionDescriptors = this.GetDescriptorInternal()
                                          .GetExtensibleDescriptors()
                                          .OfType<ICollectionExtensiblePropertyDescriptor>();

            foreach (var descriptor in collectionDescriptors)
            {
                var collection = descriptor.GetCollection(this);

                if (collection != null)
                {
                    // Descriptors that return no collection are skipped.
                    collection.Refresh();
                }
            }
        }

        SelectionOperator IObjectExtensionInternal.GetSelectorOperator()
        {
            return this.GetSelectorOperator();
        }

        ExpandableOperator IObjectExtensionInternal.GetExpandableOperator()
        {
            return this.GetExpandableOperator();
        }
    }
}
