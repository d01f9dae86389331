/*
 * Turns any source object into a header, a command list and sets of property, collection, items
 * and sub-region descriptors by reflecting over its type and attributes. Each result goes into its
 * own dependency property, whose static callback forwards to a protected virtual hook that
 * subclasses can override. Changing SubRegions in turn sets HasSubRegions. By default Source
 * follows DataContext. Three protected flags, set in constructors, decide whether Source follows
 * DataContext, whether unattributed properties are included and whether a header is produced.
 * Reactivating the view runs the whole generation again on the current Source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using This.Behaviors;
using This.Internal;
using This.Modularity;
using This.Regions;
using This.ViewModels;

namespace This.Prototyping
{
    public class SketchControl : HeaderedContentControl, IViewActivation
    {
        /// <summary>
        /// Each dependency property below defaults to null (HasSubRegions to false). Each registers
        /// a static change callback that casts the old and new values and calls the matching
        /// virtual hook.
        /// </summary>
        public static readonly DependencyProperty CommandsProperty = DependencyProperty.Register(
            nameof(Commands), typeof(IEnumerable<SketchCommand>), typeof(SketchControl), new UIPropertyMetadata(null, OnCommandsChanged));
        public static readonly DependencyProperty PropertiesProperty = DependencyProperty.Register(
            nameof(Properties), typeof(IEnumerable<SketchProperty>), typeof(SketchControl), new UIPropertyMetadata(null, OnPropertiesChanged));
        public static readonly DependencyProperty ItemsPropertiesProperty = DependencyProperty.Register(
            nameof(ItemsProperties), typeof(IEnumerable<SketchItemsProperty>), typeof(SketchControl), new UIPropertyMetadata(null, OnItemsPropertiesChanged));
        public static readonly DependencyProperty CollectionPropertiesProperty = DependencyProperty.Register(
            nameof(CollectionProperties), typeof(IEnumerable<SketchCollectionProperty>), typeof(SketchControl), new UIPropertyMetadata(null, OnCollectionPropertiesChanged));
        public static readonly DependencyProperty SubRegionsProperty = DependencyProperty.Register(
            nameof(SubRegions), typeof(IEnumerable<SketchSubRegion>), typeof(SketchControl), new UIPropertyMetadata(null, OnSubRegionsChanged));
        public static readonly DependencyProperty HasSubRegionsProperty = DependencyProperty.Register(
            nameof(HasSubRegions), typeof(bool), typeof(SketchControl), new UIPropertyMetadata(false, OnHasSubRegionsChanged));
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(object), typeof(SketchControl), new UIPropertyMetadata(null, OnSourceChanged));

        /// <summary>
        /// When true, every DataContext change is copied into Source, which triggers a full
        /// regeneration.
        /// </summary>
        protected bool ShouldGenerateForDataContext { get; set; }
        /// <summary>
        /// When true, public properties without a SketchPropertyAttribute still get a descriptor
        /// headed by their own name, and SketchProperty.Create receives false instead of true as
        /// its last argument.
        /// </summary>
        protected bool ShouldGenerateLocalProperties { get; set; }
        /// <summary>
        /// When false, GenerateHeader returns at once, so a Header value set from outside is not
        /// overwritten when Source changes.
        /// </summary>
        protected bool ShouldGenerateHeader { get; set; }

        static SketchControl()
        {
            // Makes default style lookup use this type as its key, so a theme style keyed by
            // SketchControl applies.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SketchControl), new FrameworkPropertyMetadata(typeof(SketchControl)));
        }

        public SketchControl()
        {
            ShouldGenerateForDataContext = true;
            ShouldGenerateLocalProperties = false;
            ShouldGenerateHeader = true;
            // The handler reads the flag when the event fires rather than here. The value a
            // derived constructor sets afterwards is therefore the one that counts.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ShouldGenerateForDataContext)
            {
                // Setting Source runs OnSourceChanged only when the value actually differs.
                // Assigning the same object again regenerates nothing.
                Source = DataContext;
            }
        }

        /// <summary>
        /// Splits attributed properties into item sources (SelectionSync false) and selection
        /// partners (SelectionSync true with a non-null key). Each keyed source is paired with the
        /// first partner whose key KeyOperations.IsKeyEqual reports equal. For example, a list
        /// property and a selection property carrying equal keys yield one descriptor, with the
        /// second as its selection property.
        /// </summary>
        private void GenerateItemsProperties()
        {
            IEnumerable<SketchItemsProperty> props = null;

            if (Source != null)
            {
                var infos = Source.GetType().GetProperties()
                                  .Select(p => new { p, attr = (SketchItemsPropertyAttribute)p.GetCustomAttributes(typeof(SketchItemsPropertyAttribute), true).FirstOrDefault() })
                                  .Where(a => a.attr != null)
                                  .Select(a => new { Attribute = a.attr, Property = a.p })
                                  .ToList();

                var i_sources = infos.Where(i => !i.Attribute.SelectionSync);
                var i_syncs = infos.Where(i => i.Attribute.SelectionSync && i.Attribute.Key != null);

                if (i_sources.Any())
                {
                    // A source with a null key gets no partner, and partners that match no source
                    // are dropped. A null from Create, for example for a property that is not an
                    // IList, removes the entry.
                    props = i_sources.Select(a => new { a, s = a.Attribute.Key == null ? null : i_syncs.FirstOrDefault(i => KeyOperations.IsKeyEqual(i.Attribute.Key, a.Attribute.Key)) })
                                     .Select(a => new { a, prop = SketchItemsProperty.Create(Source, a.a.Attribute, a.a.Property, a.s?.Property) })
                                     .Where(a => a.prop != null)
                                     .Select(a => a.prop)
                                     .ToList();
                }
            }

            // Null, not an empty list, when Source is null or there is no attributed non-sync
            // property.
            ItemsProperties = props;
        }

        /// <summary>
        /// Unlike the items pass, properties without the attribute are passed on with a null
        /// attribute, and SketchCollectionProperty.Create filtering them out by returning null is
        /// what decides inclusion.
        /// </summary>
        private void GenerateCollectionProperties()
        {
            IEnumerable<SketchCollectionProperty> props = null;

            if (Source != null)
            {
                var infos = Source.GetType().GetProperties()
                                  .Select(p => new { p, attr = (SketchCollectionPropertyAttribute)p.GetCustomAttributes(typeof(SketchCollectionPropertyAttribute), true).FirstOrDefault() })
                                  .Select(a => new { a, prop = SketchCollectionProperty.Create(Source, a.attr, a.p) })
                                  .Where(a => a.prop != null)
                                  .Select(a => a.prop);

                // The query is not materialised, so reflection and Create run again on each
                // enumeration of CollectionProperties and produce new descriptor objects each
                // time.
                props = infos;
            }

            CollectionProperties = props;
        }

        /// <summary>
        /// Builds one descriptor per public property that has an attribute from FindAttribute. Like
        /// the collection pass, the query stays lazy and runs again on each enumeration of
        /// Properties.
        /// </summary>
        private void GenerateProperties()
        {
            IEnumerable<SketchProperty> props = null;

            if (Source != null)
            {
                var infos = Source.GetType().GetProperties()
                    .Select(p => new { p, attr = FindAttribute(p) })
                    .Select(a => new { a, prop = SketchProperty.Create(Source, a.attr, a.p, !ShouldGenerateLocalProperties) })
                    .Where(a => a.prop != null)
                    .Select(a => a.prop);

                props = infos;
            }

            Properties = props;
        }

        /// <summary>
        /// Returns the declared SketchPropertyAttribute if there is one. Otherwise it returns a new
        /// attribute named after the property when local generation is on, and null when it is off.
        /// </summary>
        private SketchPropertyAttribute FindAttribute(PropertyInfo info)
        {
            var attr = (SketchPropertyAttribute)info.GetCustomAttributes(typeof(SketchPropertyAttribute), true).FirstOrDefault();

            if (attr == null && ShouldGenerateLocalProperties)
            {
                attr = new SketchPropertyAttribute(info.Name);
            }

            return attr;
        }

        /// <summary>
        /// Always assigns a fresh list, empty but never null when Source offers no commands. A
        /// source that is both ICommandBindingSource and ViewModelBase contributes both sets,
        /// command bindings first.
        /// </summary>
        private void GenerateCommands()
        {
            var commands = new List<SketchCommand>();
            var source = Source as ICommandBindingSource;

            if (source != null)
            {
                commands.AddRange(source.CommandBindings.Select(c => new SketchCommand(c)));
            }

            var vmbase = Source as ViewModelBase;

            if (vmbase != null)
            {
                commands.AddRange(vmbase.Commands.Select(c => new SketchCommand(c)));
            }

            Commands = commands;
        }

        /// <summary>
        /// Order of precedence: a class-level SketchHeaderAttribute wins, even when its Header is
        /// null. Otherwise comes a non-empty use-case header from a ViewModelBase's current part,
        /// and failing that the source's Type object. A null Source sets Header to null.
        /// </summary>
        private void GenerateHeader()
        {
            if (!ShouldGenerateHeader)
            {
                return;
            }

            object header = null;

            if (Source != null)
            {
                var attr = Source.GetType().GetCustomAttributes(typeof(SketchHeaderAttribute), true).FirstOrDefault();

                header = (attr as SketchHeaderAttribute)?.Header;

                if (attr == null)
                {
                    if (header == null && Source is ViewModelBase)
                    {
                        var vmbase = (ViewModelBase)Source;

                        if (vmbase.CurrentPart != null && vmbase.CurrentPart.UseCase != null && !string.IsNullOrEmpty(vmbase.CurrentPart.UseCase.Header))
                        {
                            header = vmbase.CurrentPart.UseCase.Header;
                        }
                    }

                    if (header == null)
                    {
                        // Falls back to the Type itself, so whatever displays the header still has
                        // something to show for any source.
                        header = Source.GetType();
                    }
                }
            }

            Header = header;
        }

        /// <summary>
        /// Creates one SketchSubRegion per SketchSubRegionAttribute on the source type, carrying
        /// its RegionKey. Null rather than empty when there are none.
        /// </summary>
        private void GenerateSubRegions()
        {
            IEnumerable<SketchSubRegion> regions = null;

            if (Source != null)
            {
                var attrs = Source.GetType().GetCustomAttributes(typeof(SketchSubRegionAttribute), true).Cast<SketchSubRegionAttribute>();

                if (attrs.Any())
                {
                    regions = attrs.Select(s => new SketchSubRegion(s.RegionKey)).ToList();
                }
            }

            SubRegions = regions;
        }

        public IEnumerable<SketchCommand> Commands
        {
            get { return (IEnumerable<SketchCommand>)GetValue(CommandsProperty); }
            set { SetValue(CommandsProperty, value); }
        }

        protected virtual void OnCommandsChanged(IEnumerable<SketchCommand> newValue, IEnumerable<SketchCommand> oldValue)
        {
        }

        private static void OnCommandsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnCommandsChanged((IEnumerable<SketchCommand>)e.NewValue, (IEnumerable<SketchCommand>)e.OldValue);
            }
        }

        public IEnumerable<SketchProperty> Properties
        {
            get { return (IEnumerable<SketchProperty>)GetValue(PropertiesProperty); }
            set { SetValue(PropertiesProperty, value); }
        }

        protected virtual void OnPropertiesChanged(IEnumerable<SketchProperty> newValue, IEnumerable<SketchProperty> oldValue)
        {
        }

        private static void OnPropertiesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnPropertiesChanged((IEnumerable<SketchProperty>)e.NewValue, (IEnumerable<SketchProperty>)e.OldValue);
            }
        }

        public IEnumerable<SketchItemsProperty> ItemsProperties
        {
            get { return (IEnumerable<SketchItemsProperty>)GetValue(ItemsPropertiesProperty); }
            set { SetValue(ItemsPropertiesProperty, value); }
        }

        protected virtual void OnItemsPropertiesChanged(IEnumerable<SketchItemsProperty> newValue, IEnumerable<SketchItemsProperty> oldValue)
        {
        }

        private static void OnItemsPropertiesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnItemsPropertiesChanged((IEnumerable<SketchItemsProperty>)e.NewValue, (IEnumerable<SketchItemsProperty>)e.OldValue);
            }
        }

        public IEnumerable<SketchCollectionProperty> CollectionProperties
        {
            get { return (IEnumerable<SketchCollectionProperty>)GetValue(CollectionPropertiesProperty); }
            set { SetValue(CollectionPropertiesProperty, value); }
        }

        protected virtual void OnCollectionPropertiesChanged(IEnumerable<SketchCollectionProperty> newValue, IEnumerable<SketchCollectionProperty> oldValue)
        {
        }

        private static void OnCollectionPropertiesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnCollectionPropertiesChanged((IEnumerable<SketchCollectionProperty>)e.NewValue, (IEnumerable<SketchCollectionProperty>)e.OldValue);
            }
        }

        public IEnumerable<SketchSubRegion> SubRegions
        {
            get { return (IEnumerable<SketchSubRegion>)GetValue(SubRegionsProperty); }
            set { SetValue(SubRegionsProperty, value); }
        }

        protected virtual void OnSubRegionsChanged(IEnumerable<SketchSubRegion> newValue, IEnumerable<SketchSubRegion> oldValue)
        {
            // Keeps HasSubRegions in step: false for null or empty, true otherwise. An override
            // must call the base method to keep this working.
            HasSubRegions = newValue != null && newValue.Any();
        }

        private static void OnSubRegionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnSubRegionsChanged((IEnumerable<SketchSubRegion>)e.NewValue, (IEnumerable<SketchSubRegion>)e.OldValue);
            }
        }

        public bool HasSubRegions
        {
            get { return (bool)GetValue(HasSubRegionsProperty); }
            set { SetValue(HasSubRegionsProperty, value); }
        }

        protected virtual void OnHasSubRegionsChanged(bool newValue, bool oldValue)
        {
        }

        private static void OnHasSubRegionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnHasSubRegionsChanged((bool)e.NewValue, (bool)e.OldValue);
            }
        }

        public object Source
        {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Runs all six generators. Each reads Source directly rather than newValue, which is why
        /// calling this with the current Source, as Activate does, rebuilds everything.
        /// </summary>
        protected virtual void OnSourceChanged(object newValue, object oldValue)
        {
            GenerateHeader();
            GenerateCommands();
            GenerateProperties();
            GenerateCollectionProperties();
            GenerateItemsProperties();
            GenerateSubRegions();
        }

        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as SketchControl;

            if (control != null)
            {
                control.OnSourceChanged(e.NewValue, e.OldValue);
            }
        }

        /// <summary>
        /// Only a reactivated part with a non-null Source triggers regeneration. This picks up
        /// changes inside the same source object, which would not fire the Source callback.
        /// </summary>
        void IViewActivation.Activate(UseCasePart part)
        {
            if (part.IsReactivated && Source != null)
            {
                OnSourceChanged(Source, Source);
            }
        }

        void IViewActivation.Deactivate(UseCasePart part)
        {
        }

        /// <summary>
        /// Deactivation is never refused, and Deactivate does nothing.
        /// </summary>
        bool IViewActivation.CanDeactivate(UseCasePart part)
        {
            return true;
        }
    }
}
