/*
 * Shows an array property as a read-only grid. On the first read of Values, the array is taken
 * from the bound property and wrapped in a nested FastWpfGrid model with one row per element.
 * Element types that have public readable instance properties get one column per property. Element
 * types with none, such as int, get a single "Value" column showing each element's ToString.
 * Nullable element types are unwrapped first, so an int?[] is shown like an int[].
 */
using System;
using System.Linq;
using FastWpfGrid;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyArray : DataFormProperty
    {
        private GridModel gridModel;
        private Type propertyType;


        public DataFormPropertyArray(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
                string label)
                : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            // Element type of the declared array type, for example int for int[]; it is null when
            // the descriptor reports no property type.
            propertyType = descriptorSource.GetOriginDescriptor().PropertyType?.GetElementType();
        }


        public FastGridModelBase Values
        {
            get
            {
                // The model is built once and cached, and it keeps the array read at this moment,
                // so assigning a different array to the source property later is not reflected by
                // this instance.
                if (gridModel == null)
                {
                    var array = (Array)PropertyDescriptor.GetValue(DataSourceExtension);
                    gridModel = new GridModel(array, propertyType);
                };
                
                return gridModel;
            }
        }




        private class GridModel : FastGridModelBase
        {
            private Array array;
            private Type propertyType;
            private System.Collections.Generic.List<System.Reflection.PropertyInfo> propInfos;

            public GridModel(Array array, Type propertyType)
            {
                this.array = array;
                this.propertyType = propertyType;

                // Unwrapping matters because Nullable<T> exposes HasValue and Value, so an int?[]
                // would otherwise get those two columns instead of a single value column.
                var underlyingType = Nullable.GetUnderlyingType(propertyType);
                if (underlyingType != null)
                {
                    this.propertyType = underlyingType;
                }

                // Only properties with a public getter are kept. For example, DateTime elements
                // give one column per DateTime property, such as Day or Year.
                this.propInfos = this.propertyType
                    .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                    .Where(p => p.GetGetMethod() != null)
                    .ToList();
            }


            public override int ColumnCount
            {
                get
                {
                    if (!propInfos.Any())
                    {
                        //we are working with primitive values => there is only one column we need to show 
                        return 1;
                    }
                    return propInfos.Count;
                }
            }


            public override int RowCount
            {
                get
                {
                    // A null array gives zero rows rather than failing.
                    return array?.Length ?? 0;
                }
            }


            public override string GetCellText(int row, int column)
            {
                var itemOfRow = array.GetValue(row);

                // When there are property columns, the column index selects from propInfos. A null
                // element falls through to the lines below and shows empty text in every column.
                if (itemOfRow != null && propInfos.Any())
                {
                    var getMethod = propInfos[column].GetGetMethod();
                    var value = getMethod?.Invoke(itemOfRow, null);
                    return value?.ToString();
                }

                if (column == 0)
                {
                    return itemOfRow?.ToString();
                }

                return null;
            }

            public override IFastGridCell GetColumnHeader(IFastGridView view, int column)
            {
                return new FastGridCellImpl { Blocks = 
                    {
                        new FastGridBlockImpl
                        {
                            // Mirrors ColumnCount: the property name per column, or "Value" for
                            // the single column of elements that have no properties.
                            TextData = propInfos.Any() ? propInfos[column].Name : "Value"
                        }
                    } 
                };
            }
        }
    }
}
