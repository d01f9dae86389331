/*
 * Sketch property for a nested object value that keeps an expanded or collapsed state. Listeners
 * are told whenever the state is set.
 */
using System.Reflection;

namespace This.Prototyping
{
    public class SketchComplexProperty : SketchProperty
    {
        private bool _IsExpanded;

        public object Value
        {
            get;
            private set;
        }
 
        public SketchComplexProperty(object source, object header, PropertyInfo propertyInfo, object value, bool expand) : base(source, header, propertyInfo)
        {
            Value = value;
            this.IsExpanded = expand;
        }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                // The change is raised on every set, even when the value is the same. The
                // constructor's initial set also raises it.
                _IsExpanded = value;
                this.RaisePropertyChanged(() => IsExpanded);
            }
        }
    }
}
