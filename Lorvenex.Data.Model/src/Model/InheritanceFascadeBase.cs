/*
 * A node in a tree of fascades that holds its own inheritance properties, child fascades and
 * property collections. It passes operations (naming, clearing, resetting to defaults, group
 * standardisation, merging) over that tree. Each operation first handles this node's members and
 * then recurses into Children, so a call on the top node covers the whole subtree. Merging visits
 * properties before children. Subclasses narrow what is visited by overriding the OnCan* hooks.
 * Here those hooks return true, except that OnCanMergeProperties refuses a disabled
 * ScaleSettingsFascade. The three lists are created empty in the constructor and are filled
 * through AddProp, Add, AddCollection and ChangeChild.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class InheritanceFascadeBase : Lorvenex.Data.Util.NotificationObject
    {


        /// <summary>
        /// Наименование фасада
        /// </summary>
        public string Caption { get; internal set; }

        /// <summary>
        /// Родитель
        /// </summary>
        public InheritanceFascadeBase Parent { get; private set; }

        /// <summary>
        /// Свойства содержящиеся в этом фасаде
        /// </summary>
        public List<InheritanceProperty> Properties { get; private set; }

        /// <summary>
        /// Дочерние элементы фасада
        /// </summary>
        public List<InheritanceFascadeBase> Children { get; private set; }

        /// <summary>
        /// Колекция коллекций свойств
        /// </summary>
        public List<InheritancePropertyCollection> PropertyCollections { get; private set; }

        // Constructor

        public InheritanceFascadeBase(InheritanceFascadeBase parent)
        {
            // Parent is null for InheritanceFascadeRoot, which passes null here. The lists start
            // empty, so every recursive walk below does nothing on a fresh node until members are
            // added.
            Parent = parent;
            Properties = new List<InheritanceProperty>();
            Children = new List<InheritanceFascadeBase>();
            PropertyCollections = new List<InheritancePropertyCollection>();
        }

        /// <summary>
        /// Writes identifier names for this node first and then repeats the whole walk for each
        /// child, so starting at the root names values across the entire tree.
        /// </summary>
        protected void SetInfoNamesInternal(InheritanceFascadeRoot root)
        {
            SetInfoNamesInternal(root, true);
            foreach (var item in Children)
            {
                item.SetInfoNamesInternal(root);
            }
        }

        /// <summary>
        /// Mirrors the naming walk with realName false, which writes null over Name and
        /// Description. Fields whose identifier text is empty are skipped in both walks, so removal
        /// only resets what setting could have written.
        /// </summary>
        protected void RemoveInfoNamesInternal(InheritanceFascadeRoot root)
        {
            SetInfoNamesInternal(root, false);
            foreach (var item in Children)
            {
                item.RemoveInfoNamesInternal(root);
            }
        }

        /// <summary>
        /// Runs once per root collection that root.GetRootCollections yields. In each one, the
        /// identifier's Name and Description are copied onto the matching current collection or
        /// current value, or null is written when realName is false. Example: an identifier with
        /// Name set and Description empty gets only its Name written, and the Description stays as
        /// it was.
        /// </summary>
        protected void SetInfoNamesInternal(InheritanceFascadeRoot root, bool realName)
        {
            // 1) Свойства из коллекции
            foreach (var col in PropertyCollections)
            {
                // Проверим наличие имени
                if (col.Identifier == null)
                {
                    // A collection with no identifier has no text to copy, so it is skipped rather
                    // than dereferenced.
                    continue;
                }
                // Для каждой коллекции
                var vals = from aa in
                               (from r in root.GetRootCollections() select new { r = r, cur = col.GetCurrentCollection(false, r) })
                           where aa.cur != null
                           select aa.cur;
                // The query pairs every root collection with this collection's current collection
                // inside it and drops roots where GetCurrentCollection returns null. Only
                // collections that exist in a given root are renamed.
                foreach (var cur in vals)
                {
                    // Установка имени
                    if (!string.IsNullOrEmpty(col.Identifier.Name))
                    {
                        cur.Name = realName ? col.Identifier.Name : null;
                    }
                    if (!string.IsNullOrEmpty(col.Identifier.Description))
                    {
                        cur.Description = realName ? col.Identifier.Description : null;
                    }
                }
            }
            // 2) Свойства напрямую
            foreach (var prop in Properties)
            {
                // Проверим наличие имени
                if (prop.Identifier == null)
                {
                    continue;
                }
                // Direct properties are resolved per root through GetCurrentValue. A null result
                // means that root holds no current value for the property, and nothing is written
                // there.
                foreach (var rootCollection in root.GetRootCollections())
                {
                    // Получим значение
                    var val = prop.GetCurrentValue(rootCollection);
                    if (val != null)
                    {
                        // Установка имени
                        if (!string.IsNullOrEmpty(prop.Identifier.Name))
                        {
                            val.Name = realName ? prop.Identifier.Name : null;
                        }
                        if (!string.IsNullOrEmpty(prop.Identifier.Description))
                        {
                            val.Description = realName ? prop.Identifier.Description : null;
                        }
                    }
                }
            }
        }

        // Public properties accessors
        public InheritanceProperty FindProperty(PropertyIdentifier identifier)
        {
            // A null identifier yields null instead of throwing. Otherwise the match is by
            // Identifier.Id, properties without an identifier are ignored, and with duplicate Ids
            // the first added wins.
            if (identifier == null)
            {
                return null;
            }
            return Properties.FirstOrDefault(p => (p.Identifier != null) && (p.Identifier.Id == identifier.Id));
        }

        /// <summary>
        /// Same Id-based lookup as above, keyed by a NumberRangeId instead of a PropertyIdentifier.
        /// </summary>
        public InheritanceProperty FindProperty(NumberRange.NumberRangeId id)
        {
            // Найдем свойство
            return Properties.FirstOrDefault(p => (p.Identifier != null) && (p.Identifier.Id == id.Id));
        }

        /// <summary>
        /// The cast uses as, so null comes back both when no property matches and when the match is
        /// not a T. A caller cannot tell these two cases apart.
        /// </summary>
        public T FindProperty<T>(PropertyIdentifier identifier) where T : InheritanceProperty
        {
            if (identifier == null)
            {
                return null;
            }
            return FindProperty(identifier) as T;
        }

        public T FindProperty<T>(NumberRange.NumberRangeId id) where T : InheritanceProperty
        {
            // Найдем свойство
            return FindProperty(id) as T;
        }

        /// <summary>
        /// Clears current values in a fixed order: own properties, then children recursively, then
        /// this node's property collections.
        /// </summary>
        internal virtual void ClearCurrent()
        {
            foreach (var i in Properties)
            {
                i.ClearCurrent();
            }
            foreach (var i in Children)
            {
                i.ClearCurrent();
            }
            foreach (var i in PropertyCollections)
            {
                i.ClearCurrent();
            }
        }

        /// <summary>
        /// Properties and collections receive this node as the fascade whose descendant values they
        /// must clear. Children clear their own subtrees recursively in between.
        /// </summary>
        internal virtual void ClearDescendantsWithCurrent()
        {
            // Свойства
            foreach (var prop in Properties)
            {
                prop.ClearDescendantsWithCurrent(this);
            }
            // Дочерние элементы
            foreach (var child in Children)
            {
                child.ClearDescendantsWithCurrent();
            }
            // Коллекции свойств
            foreach (var collStandard in PropertyCollections)
            {
                collStandard.ClearDescendantsWithCurrent(this);
            }
        }

        /// <summary>
        /// Only properties and children approved by the OnCanMakeDefault hooks are reset. Unlike
        /// ClearCurrent, property collections are not visited here.
        /// </summary>
        internal virtual void MakeDefault()
        {
            foreach (var prop in Properties)
            {
                if (OnCanMakeDefault(prop))
                {
                    prop.MakeDefault(this);
                }
            }
            foreach (var child in Children)
            {
                if (OnCanMakeDefault(child))
                {
                    child.MakeDefault();
                }
            }
        }

        /// <summary>
        /// Returns true, so every child is reset unless a subclass overrides this to exclude it.
        /// </summary>
        protected virtual bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            return true;
        }

        /// <summary>
        /// Returns true, so every property is reset unless a subclass overrides this to exclude it.
        /// </summary>
        protected virtual bool OnCanMakeDefault(InheritanceProperty property)
        {
            return true;
        }

        /// <summary>
        /// In every merge mode except Individualize, a node that is a disabled ScaleSettingsFascade
        /// contributes none of its properties. Example: learning into a disabled scale settings
        /// fascade returns false here, while Individualize merges it anyway.
        /// </summary>
        protected virtual bool OnCanMergeProperties(Standard standard, StandardFascadeMergeType mergeType, StandardFascadeMergeOptions options)
        {

            // ensure still enabled
            if (mergeType != StandardFascadeMergeType.Individualize)
            {
                var ssf = this as ScaleSettingsFascade;

                if (ssf != null && !ssf.IsEnabled)
                {
                    return false;
                }
            }

            return true;
        }

        protected virtual bool OnCanMergeChild(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceFascadeBase child)
        {
            return true;
        }

        protected virtual bool OnCanMergeProperty(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceProperty property)
        {
            return true;
        }

        /// <summary>
        /// Properties receive this node as their owner, and children recurse. The base property
        /// implementation does nothing, so only overriding property types have any effect.
        /// </summary>
        internal virtual void MakeStandardForGroup()
        {
            foreach (var p in Properties)
            {
                p.MakeStandardForGroup(this);
            }
            foreach (var c in Children)
            {
                c.MakeStandardForGroup();
            }
        }

        /// <summary>
        /// Метод, выполняющий объединение to-be-merged стандарта в этой коллекции
        /// </summary>
        /// <param name="standard">Стандарт, с которым необходимо объединить данные</param>
        /// <param name="type">Режим объединения (научение, включение в список, индивидуализация)</param>
        /// <param name="options">Опции</param>
        internal virtual void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // A null standard throws before anything is merged, so no partial merge is left
            // behind.
            if (standard == null) throw new ArgumentNullException("standard");
            // MergeChildren runs even when MergeProperties returned early. Children of a disabled
            // ScaleSettingsFascade are therefore still offered for merging and decide through
            // their own hooks.
            MergeProperties(standard, type, options);
            MergeChildren(standard, type, options);
        }

        /// <summary>
        /// Метод, выполняющий объединение to-be-merged свойств в этой коллекции
        /// </summary>
        /// <param name="standard">Стандарт, с которым необходимо объединить свойства</param>
        /// <param name="type">Режим объединения (научение, включение в список, индивидуализация)</param>
        /// <param name="options">Опции</param>
        protected virtual void MergeProperties(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // One node-level refusal skips every property of this node. Otherwise each property is
            // checked individually through OnCanMergeProperty.
            if (!OnCanMergeProperties(standard, type, options))
            {
                return;
            }
            foreach (var prop in Properties)
            {
                if (OnCanMergeProperty(standard, type, options, prop))
                {
                    prop.Merge(standard, type, options);
                }
            }
        }

        /// <summary>
        /// Метод, выполняющий объединение to-be-merged фасадов в этой коллекции
        /// </summary>
        /// <param name="standard">Стандарт, с которым необходимо объединить этот фасад</param>
        /// <param name="type">Режим объединения (научение, включение в список, индивидуализация)</param>
        /// <param name="options">Опции</param>
        protected virtual void MergeChildren(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // Each child is checked with OnCanMergeChild, and an approved child runs its own full
            // Merge, so the rule of properties before children repeats at every level.
            foreach (var child in Children)
            {
                if (OnCanMergeChild(standard, type, options, child))
                {
                    child.Merge(standard, type, options);
                }
            }
        }

        /// <summary>
        /// Вызывается когда свойство было изменено
        /// </summary>
        /// <param name="property">Измененное свойство</param>
        /// <param name="propertyName">Имя изменения</param>
        internal virtual void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            // Default implementation does nothing
        }

        // Property accessors
        internal T AddProp<T>(T property) where T : InheritanceProperty
        {
            // Duplicates are not checked, so adding a second property with the same Id leaves
            // FindProperty returning the earlier one. The argument is returned so that a call can
            // be assigned directly to a field.
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            // Add property to the list
            Properties.Add(property);
            return property;
        }

        internal T Add<T>(T child) where T : InheritanceFascadeBase
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            // Appended without a duplicate check. Because recursive walks visit every entry, a
            // child added twice is processed twice.
            Children.Add(child);
            return child;
        }

        internal InheritancePropertyCollection AddCollection(InheritancePropertyCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            PropertyCollections.Add(collection);
            return collection;
        }

        /// <summary>
        /// Either argument may be null, so the method also serves as a plain add or a plain remove.
        /// The new child is appended at the end, not placed where the old one was, which changes
        /// the order of recursive walks.
        /// </summary>
        protected void ChangeChild(InheritanceFascadeBase oldValue, InheritanceFascadeBase newValue)
        {
            if (oldValue != null)
            {
                Children.Remove(oldValue);
            }
            if (newValue != null)
            {
                Children.Add(newValue);
            }
        }
    }
}
