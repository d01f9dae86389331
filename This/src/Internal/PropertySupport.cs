/*
 * Argument checks and helpers for lambda expressions. Guard throws ArgumentNullException for null
 * arguments. It throws ArgumentException when a property lambda names a property whose reflected
 * type T cannot be assigned to, and it reads that property's name and type through
 * PropertySupport. PropertySupport accepts only a lambda whose body directly reads an instance
 * property, such as () => Title or x => x.Name, and returns the property's name or reflected type.
 * It throws ArgumentException for fields, method calls, wrapped expressions and static properties.
 * KeyOperations compares two objects and treats any null as unequal.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace This.Internal {
    public static class Guard {
        public static void ThrowArgumentNullException(object argument, string name) {
            if (argument == null) {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// When no name is given, the message is built from the method one stack frame up, e.g.
        /// "Methode 'App.Orders.Save' gets argument with &lt;null&gt; value.". The message stays
        /// null when there is no such frame or when the caller is a constructor, because a
        /// ConstructorInfo is not a MethodInfo.
        /// </summary>
        public static void ThrowArgumentNullException(object argument) {
            if (argument == null) {
                string message = null;
                var st = new System.Diagnostics.StackTrace();
                if (st.FrameCount > 1) {
                    var frame = st.GetFrame(1);
                    var method = frame.GetMethod() as System.Reflection.MethodInfo;
                    if (method != null) {
                        message = string.Format("Methode '{0}.{1}' gets argument with <null> value.", method.ReflectedType.FullName, method.Name);
                    }
                }
                throw new ArgumentNullException(message);
            }
        }

        /// <summary>
        /// Throws unless the property's ReflectedType is assignable from T. For x =&gt; x.Name with
        /// T = Customer, Name must come from Customer itself, from a base type or from an interface
        /// Customer implements.
        /// </summary>
        public static void ThrowIfWrongReflectedType<T, P>(
            Expression<Func<T, P>> propertyExpression) {

            Type type = PropertySupport.ExtractPropertyReflectedType<T, P>(propertyExpression);
            string property = PropertySupport.ExtractPropertyName<T, P>(propertyExpression);
            if (!type.IsAssignableFrom(typeof(T))) {
                throw new ArgumentException(string.Format("Property '{0}' must be part of '{2}' instead of '{1}'.", property, type, typeof(T)));
            }
        }
    }

    public static class KeyOperations {
        /// <summary>
        /// Extension method on object. A null on either side gives false, so two nulls are not
        /// equal. Otherwise key1's own Equals decides.
        /// </summary>
        public static bool IsKeyEqual(this object key1, object key2) {
            if (key1 == null || key2 == null) {
                return false;
            } else {
                return key1.Equals(key2);
            }
        }
    }

    /// <summary>
    /// Utility class with method to extract the name of a property based on a compiler checked Lambda expression.
    /// </summary>
    public class PropertySupport {
        /// <summary>
        /// The checks run in this order: null expression, body not a MemberExpression, member not a
        /// property, static getter. A Convert node fails the second check, such as the boxing added
        /// when a value-type property is returned as object. The name comes from the member, so ()
        /// =&gt; this.Title gives "Title".
        /// </summary>
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression) {
            if (propertyExpression == null) {
                throw new ArgumentNullException("propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) {
                throw new ArgumentException("PropertySupport_NotMemberAccessExpression_Exception", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null) {
                throw new ArgumentException("PropertySupport_ExpressionNotProperty_Exception", "propertyExpression");
            }

            // GetGetMethod(true) also returns a non-public getter, so a property with a private
            // get reaches the static check.
            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic) {
                throw new ArgumentException("PropertySupport_StaticExpression_Exception", "propertyExpression");
            }

            return memberExpression.Member.Name;
        }

        /// <summary>
        /// Same checks as the parameterless form, for a lambda that takes the instance as its
        /// parameter; (Customer c) =&gt; c.Name gives "Name".
        /// </summary>
        public static string ExtractPropertyName<T, R>(Expression<Func<T, R>> propertyExpression) {
            if (propertyExpression == null) {
                throw new ArgumentNullException("propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) {
                throw new ArgumentException("PropertySupport_NotMemberAccessExpression_Exception", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null) {
                throw new ArgumentException("PropertySupport_ExpressionNotProperty_Exception", "propertyExpression");
            }

            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic) {
                throw new ArgumentException("PropertySupport_StaticExpression_Exception", "propertyExpression");
            }

            return memberExpression.Member.Name;
        }

        /// <summary>
        /// Runs the same checks but returns the property's ReflectedType instead of its name.
        /// Guard.ThrowIfWrongReflectedType compares this type with T.
        /// </summary>
        public static Type ExtractPropertyReflectedType<T, R>(Expression<Func<T, R>> propertyExpression) {
            if (propertyExpression == null) {
                throw new ArgumentNullException("propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) {
                throw new ArgumentException("PropertySupport_NotMemberAccessExpression_Exception", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null) {
                throw new ArgumentException("PropertySupport_ExpressionNotProperty_Exception", "propertyExpression");
            }

            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic) {
                throw new ArgumentException("PropertySupport_StaticExpression_Exception", "propertyExpression");
            }

            return property.ReflectedType;
        }

    }
}
