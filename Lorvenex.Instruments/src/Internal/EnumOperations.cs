/*
 * Bridges C# enums and the instrument's named user types by reflection. Each enum member's wire
 * name comes from EnumUserTypeValueAttribute on its field, falling back to the member name. The
 * user type name comes from EnumUserTypeAttribute on the enum type. These names are used to build
 * UserType definitions, ParameterEnum and DataValueEnum values, and to look up an enum member from
 * a received name. The builders that take a CustomEnumBase first check it against a
 * UserTypeCollection.
 */
using Lorvenex.Data;
using Lorvenex.Data.Annotations;
using Lorvenex.Data.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvenex.Internal
{
    public static class EnumOperations
    {
        /// <summary>
        /// T must be an enum type; any other type fails the cast to Enum with InvalidCastException.
        /// </summary>
        public static String GetUserTypeName<T>(T value)
        {
            return GetAttributeName((Enum)(Object)value);
        }

        public static IEnumerable<T> GetEnumItems<C, T>()
        {
            // Collects the public static readable properties of C whose type can be assigned to T,
            // and yields their current values. Reflection gives no guaranteed property order.
            var props = typeof(C).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(m => m.MemberType == MemberTypes.Property && typeof(T).IsAssignableFrom(m.PropertyType) && m.CanRead && m.GetGetMethod() != null);
            foreach (var p in props)
            {
                yield return (T)p.GetValue(null, null);
            }
        }

        /// <summary>
        /// Builds a UserType from an enum. The enum type needs EnumUserTypeAttribute, and each
        /// value's device name is used for both name fields. Without withEnumValue the values carry
        /// no EnumValue.
        /// </summary>
        public static UserType GetUserType<T>(bool withEnumValue = true)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            var userTypeAttribute = GetEnumAttribute<EnumUserTypeAttribute, T>();
            if (userTypeAttribute == null)
            {
                throw new NotSupportedException("Missing EnumUserTypeAttribute.");
            }

            var userType = new UserType(userTypeAttribute.Name);
            // Values are added in the order Enum.GetValues returns them, which is sorted by value
            // rather than by declaration order.
            foreach (T value in Enum.GetValues(type))
            {
                // The casts through Object to Int32 unbox the value, so the enum's underlying type
                // must be Int32, or each member throws InvalidCastException.
                userType.AddValue(withEnumValue
                    ? new UserTypeValue(userType, (Int32)(Object)value, EnumOperations.GetAttributeName((Enum)(Object)value), EnumOperations.GetAttributeName((Enum)(Object)value), (Int32)(Object)value)
                    : new UserTypeValue(userType, (Int32)(Object)value, EnumOperations.GetAttributeName((Enum)(Object)value), EnumOperations.GetAttributeName((Enum)(Object)value)));
            }

            return userType;
        }

        /// <summary>
        /// Yields the wire name of each member lazily, so the enum check fires only when
        /// enumeration starts.
        /// </summary>
        public static IEnumerable<String> GetTypeValueNamesFromEnum<T>()
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            foreach (var value in type.GetEnumValues())
            {
                var name = EnumOperations.GetAttributeName((Enum)value);
                if (name == null)
                {
                    throw new FormatException(String.Format("Unknown '{0}' enum parameter.", value));
                }

                yield return name;
            }
        }

        public static ParameterEnum GetParameterFromEnum<T>(String name, T value)
        {
            Guard.ThrowArgumentNullException(name);
            if (!typeof(T).IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            // The type name comes from EnumUserTypeAttribute on the enum type, and the value name
            // from the member, through GetAttributeName.
            var enumTypeName = EnumOperations.GetEnumAttributeValue<EnumUserTypeAttribute, String>((Enum)(Object)value, (EnumUserTypeAttribute x) => x.Name);
            var enumTypeValue = EnumOperations.GetAttributeName((Enum)(Object)value);


            // GetAttributeName falls back to the member text and so returns a name, which leaves a
            // missing EnumUserTypeAttribute as the usual cause of this exception.
            if (enumTypeName == null || enumTypeValue == null)
            {
                throw new FormatException(String.Format("Unknown '{0}' enum parameter.", value));
            }

            return new ParameterEnum(name, enumTypeName, enumTypeValue);
        }

        /// <summary>
        /// Same name resolution and failure rules as GetParameterFromEnum, but produces a
        /// DataValueEnum.
        /// </summary>
        public static DataValueEnum GetDataValueFromEnum<T>(String name, T value)
        {
            Guard.ThrowArgumentNullException(name);
            if (!typeof(T).IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            var enumTypeName = EnumOperations.GetEnumAttributeValue<EnumUserTypeAttribute, String>((Enum)(Object)value, (EnumUserTypeAttribute x) => x.Name);
            var enumTypeValue = EnumOperations.GetAttributeName((Enum)(Object)value);


            if (enumTypeName == null || enumTypeValue == null)
            {
                throw new FormatException(String.Format("Unknown '{0}' enum parameter.", value));
            }

            return new DataValueEnum(name, enumTypeName, enumTypeValue);
        }

        /// <summary>
        /// Extension form that uses the item's own TypeName as the user type to validate against.
        /// </summary>
        public static ParameterEnum GetParameter(this UserTypeCollection collection, String parmeterName, CustomEnumBase item)
        {
            Guard.ThrowArgumentNullException(collection);
            Guard.ThrowArgumentNullException(item);
            Guard.ThrowArgumentNullException(parmeterName);
            Guard.ThrowArgumentNullException(item.TypeName);

            return GetParameter(collection, parmeterName, item.TypeName, item);
        }

        public static ParameterEnum GetParameter(UserTypeCollection collection, String parameterName, String userTypeName, CustomEnumBase item)
        {
            Guard.ThrowArgumentNullException(collection);
            Guard.ThrowArgumentNullException(item);
            Guard.ThrowArgumentNullException(parameterName);
            Guard.ThrowArgumentNullException(userTypeName);

            // Both lookups must succeed: first the user type by name in the collection, then the
            // item's Name within that type. Either miss throws IndexOutOfRangeException, so no
            // value outside the collection is built.
            var type = collection.FindTypeByName(userTypeName);
            if (type == null)
            {
                throw new IndexOutOfRangeException("UserType '" + userTypeName + "' out of range.");
            }

            if (type.FindValue(item.Name) == null)
            {
                throw new IndexOutOfRangeException("UserTypeValue '" + userTypeName + "' out of range '" + item.Name + "'.");
            }

            return new ParameterEnum(parameterName, userTypeName, item.Name);
        }

        /// <summary>
        /// Validates exactly like GetParameter, with item.TypeName as the user type, but returns a
        /// DataValueEnum.
        /// </summary>
        public static DataValueEnum GetDataValueEnum(UserTypeCollection collection, String parameterName, CustomEnumBase item)
        {
            Guard.ThrowArgumentNullException(collection);
            Guard.ThrowArgumentNullException(item);
            Guard.ThrowArgumentNullException(parameterName);
            Guard.ThrowArgumentNullException(item.TypeName);


            var type = collection.FindTypeByName(item.TypeName);
            if (type == null)
            {
                throw new IndexOutOfRangeException("UserType '" + item.TypeName + "' out of range.");
            }

            if (type.FindValue(item.Name) == null)
            {
                throw new IndexOutOfRangeException("UserTypeValue '" + item.TypeName + "' out of range '" + item.Name + "'.");
            }

            return new DataValueEnum(parameterName, item.TypeName, item.Name);
        }

        /// <summary>
        /// Lenient reverse lookup: a null value, an empty value or type string, or no matching
        /// member all give default(T). That is the enum's zero value, which need not be a defined
        /// member. TypeAsString is tested only for emptiness and is never compared with the enum's
        /// type name.
        /// </summary>
        public static T GetEnum<T>(this DataValueEnum value)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            T result = default(T);
            if (value == null)
            {
                return result;
            }

            if (String.IsNullOrEmpty(value.ValueAsString) || String.IsNullOrEmpty(value.TypeAsString))
            {
                return result;
            }

            // Each member is tried first by wire name, then by declared name, both
            // case-insensitively, and the first member in GetEnumValues order to match wins.
            // Example: member Fast with wire name FAST_MODE matches both "fast_mode" and "FAST".
            var text = value.ValueAsString;
            foreach (var item in type.GetEnumValues())
            {
                var attributeName = GetAttributeName((Enum)item);
                if (attributeName != null && attributeName.Equals(text, StringComparison.InvariantCultureIgnoreCase))
                {
                    return (T)item;
                }

                var name = type.GetEnumName(item);
                if (name != null && name.Equals(text, StringComparison.InvariantCultureIgnoreCase))
                {
                    return (T)item;
                }
            }

            return result;
        }

        /// <summary>
        /// Strict counterpart with the same matching order. A null string throws from the guard,
        /// and an unmatched one throws ArgumentOutOfRangeException instead of returning default(T).
        /// </summary>
        public static T GetEnum<T>(String value)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new NotSupportedException("Only Enum values allowed.");
            }

            Guard.ThrowArgumentNullException(value);

            foreach (var item in type.GetEnumValues())
            {
                var attributeName = GetAttributeName((Enum)item);
                if (attributeName != null && attributeName.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    return (T)item;
                }

                var name = type.GetEnumName(item);
                if (name != null && name.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    return (T)item;
                }
            }

            throw new ArgumentOutOfRangeException("value");
        }

        /// <summary>
        /// Never returns null: without the attribute it returns the member's ToString text.
        /// </summary>
        private static string GetAttributeName(Enum enumeration)
        {
            var name = GetAttributeValue<EnumUserTypeValueAttribute, String>(enumeration, x => x.Name);
            if (name != null)
            {
                return name;
            }

            return enumeration.ToString();
        }

        private static Expected GetAttributeValue<T, Expected>(Enum enumeration, Func<T, Expected> expression) where T : Attribute
        {
            // GetMember looks up the field by the value's ToString text. A value with no single
            // named member, such as an undefined number, finds no field, and First throws
            // InvalidOperationException.
            var attribute = enumeration
                .GetType()
                .GetMember(enumeration.ToString())
                .First(member => member.MemberType == MemberTypes.Field)
                .GetCustomAttributes(typeof(T), false)
                .Cast<T>()
                .SingleOrDefault();

            // An absent attribute yields default(Expected), null for reference results, which
            // callers treat as not found.
            if (attribute == null)
            {
                return default(Expected);
            }

            return expression(attribute);
        }

        /// <summary>
        /// Reads the attribute from the enum type itself rather than from the member field, so
        /// every value of one enum gives the same result.
        /// </summary>
        private static Expected GetEnumAttributeValue<T, Expected>(Enum enumeration, Func<T, Expected> expression) where T : Attribute
        {
            var attribute = enumeration
                    .GetType()
                    .GetCustomAttributes(typeof(T), false)
                    .Cast<T>()
                    .SingleOrDefault();

            if (attribute == null)
            {
                return default(Expected);
            }

            return expression(attribute);
        }

        /// <summary>
        /// Type-level lookup by generic parameter, usable without an enum value; returns null when
        /// the attribute is absent.
        /// </summary>
        private static T GetEnumAttribute<T, TEnum>() where T : Attribute
        {
            return typeof(TEnum).GetCustomAttributes(typeof(T), false).Cast<T>().SingleOrDefault();
        }
    }
}
