/*
 * Extension methods that read one typed value or child item from a result DataValueCollection, or
 * from a DataValueInt32Collection, by name or numeric id. When the lookup comes back empty they
 * throw InstrumentCommandException, so command handlers can read required fields without their own
 * null checks. Each method guards the collection, and the name where one is passed, then does a
 * single lookup. Overloads differ only in what goes into the exception: an InstrumentCommand, the
 * Name and CommandId of a ClassicCommandDescription, or null. GetCollection forwards to
 * GetItemWithCheck, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public static class InstrumentXmlCommandOperations
    {
        // OPERATIONS WITH EXCEPTION WHEN MISSING

        public static int GetValueInt32WithCheck(this DataValueCollection collection, string name)
        {
            // The guards run before the lookup, so a null collection or name is rejected there and
            // is not reported as missing result data.
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            // GetValueInt32 returns a nullable, and only a null counts as missing here, so a
            // present value of 0 is returned normally.
            int? value = collection.GetValueInt32(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(null, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Same check as the name-only overload, but the InstrumentCommand is handed to the
        /// exception so the error names the command whose result is being read; command itself is
        /// passed through unchecked.
        /// </summary>
        public static int GetValueInt32WithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            int? value = collection.GetValueInt32(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// The command is used only on the failure path, where its Name and CommandId go into the
        /// exception, so it must be non-null whenever the value may be missing.
        /// </summary>
        public static int GetValueInt32WithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            int? value = collection.GetValueInt32(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// String variant: missing means GetValueString returned null, and an empty string counts
        /// as present and is returned as is.
        /// </summary>
        public static string GetValueStringWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            string value = collection.GetValueString(name);
            if (value == null)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value;
        }

        public static string GetValueStringWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            string value = collection.GetValueString(name);
            if (value == null)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value;
        }

        /// <summary>
        /// Reads from a DataValueInt32Collection through GetItem&lt;DataValueInt32&gt; and returns
        /// the item's Value; a null item is the missing case.
        /// </summary>
        public static int GetValueInt32WithCheck(this DataValueInt32Collection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            DataValueInt32 item = collection.GetItem<DataValueInt32>(name);
            if (item == null)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return item.Value;
        }

        /// <summary>
        /// defaultValue decides whether the field is required. Left null, a missing item throws;
        /// given a value such as 0, a missing item returns 0 instead. A present item's Int32 is
        /// cast to uint.
        /// </summary>
        public static uint GetValueUInt32WithCheck(this DataValueInt32Collection collection, InstrumentCommand command, string name, uint? defaultValue = default)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            DataValueInt32 item = collection.GetItem<DataValueInt32>(name);
            if (item == null)
            {
                if (defaultValue == null)
                {
                    throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
                }
                // Reached only when defaultValue has a value, so GetValueOrDefault returns that
                // value.
                return defaultValue.GetValueOrDefault();
            }
            return (UInt32)item.Value;
        }

        /// <summary>
        /// Guid variant: any Guid the nullable holds is returned, and only a null result counts as
        /// missing.
        /// </summary>
        public static Guid GetValueGuidWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            Guid? value = collection.GetValueGuid(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        public static Guid GetValueGuidWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            Guid? value = collection.GetValueGuid(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Only a null bool? counts as missing, so a stored false is a valid result.
        /// </summary>
        public static bool GetValueBoolWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            bool? value = collection.GetValueBool(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Id-keyed overload: the lookup is by numeric id, so only the collection is guarded. For
        /// id 5 the message reads Missing property with id '5' in result data.
        /// </summary>
        public static bool GetValueBoolWithCheck(this DataValueCollection collection, InstrumentCommand command, int id)
        {
            Internal.Guard.ThrowArgumentNullException(collection);

            bool? value = collection.GetValueBool(id);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, String.Format("Missing property with id '{0}' in result data.", id));
            }
            return value.Value;
        }

        /// <summary>
        /// Null-command overload for reading a required flag outside a command context.
        /// </summary>
        public static bool GetValueBoolWithCheck(this DataValueCollection collection, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            bool? value = collection.GetValueBool(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(null, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Same bool check, with the exception built from the description's Name and CommandId.
        /// </summary>
        public static bool GetValueBoolWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            bool? value = collection.GetValueBool(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Float variant: a null from GetValueFloat is the missing case.
        /// </summary>
        public static float GetValueFloatWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            float? value = collection.GetValueFloat(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Id-keyed float lookup. Its message omits the words "with id", so id 5 reads Missing
        /// property '5' in result data.
        /// </summary>
        public static float GetValueFloatWithCheck(this DataValueCollection collection, InstrumentCommand command, int id)
        {
            Internal.Guard.ThrowArgumentNullException(collection);

            float? value = collection.GetValueFloat(id);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, String.Format("Missing property '{0}' in result data.", id));
            }
            return value.Value;
        }

        public static float GetValueFloatWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            float? value = collection.GetValueFloat(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Double variant keyed by name; a null from GetValueDouble is the missing case.
        /// </summary>
        public static double GetValueDoubleWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            double? value = collection.GetValueDouble(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Id-keyed double lookup, with the same message form as the float id overload.
        /// </summary>
        public static double GetValueDoubleWithCheck(this DataValueCollection collection, InstrumentCommand command, int id)
        {
            Internal.Guard.ThrowArgumentNullException(collection);

            double? value = collection.GetValueDouble(id);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, String.Format("Missing property '{0}' in result data.", id));
            }
            return value.Value;
        }

        public static double GetValueDoubleWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            double? value = collection.GetValueDouble(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Date-time values come back as DateTimeOffset; a null from GetValueDateTime is the
        /// missing case.
        /// </summary>
        public static DateTimeOffset GetValueDateTimeWithCheck(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            DateTimeOffset? value = collection.GetValueDateTime(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        public static DateTimeOffset GetValueDateTimeWithCheck(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            DateTimeOffset? value = collection.GetValueDateTime(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Null-command overload for a required date-time read outside a command context.
        /// </summary>
        public static DateTimeOffset GetValueDateTimeWithCheck(this DataValueCollection collection, string name)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            DateTimeOffset? value = collection.GetValueDateTime(name);
            if (!value.HasValue)
            {
                throw new InstrumentCommandException(null, "Missing property '" + name + "' in result data.");
            }
            return value.Value;
        }

        /// <summary>
        /// Shortcut for a required nested collection. It forwards to
        /// GetItemWithCheck&lt;DataValueCollection&gt;, so the guards and the "Missing item"
        /// message come from there.
        /// </summary>
        public static DataValueCollection GetCollection(this DataValueCollection collection, InstrumentCommand command, string name)
        {
            return collection.GetItemWithCheck<DataValueCollection>(command, name);
        }

        public static DataValueCollection GetCollection(this DataValueCollection collection, ClassicCommandDescription command, string name)
        {
            return collection.GetItemWithCheck<DataValueCollection>(command, name);
        }

        /// <summary>
        /// Generic lookup for any DataValueBase subtype: a null from GetItem&lt;T&gt; is reported
        /// as a missing item. The message says "item" rather than "property".
        /// </summary>
        public static T GetItemWithCheck<T>(this DataValueCollection collection, InstrumentCommand command, string name)
            where T : DataValueBase
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            T item = collection.GetItem<T>(name);
            if (item == null)
            {
                throw new InstrumentCommandException(command, "Missing item '" + name + "' in result data.");
            }
            return item;
        }

        /// <summary>
        /// Same as the InstrumentCommand version, but the exception is built from command.Name and
        /// command.CommandId, so command must be non-null when the item may be absent.
        /// </summary>
        public static T GetItemWithCheck<T>(this DataValueCollection collection, ClassicCommandDescription command, string name)
            where T : DataValueBase
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(name);

            T item = collection.GetItem<T>(name);
            if (item == null)
            {
                throw new InstrumentCommandException(command.Name, command.CommandId, "Missing item '" + name + "' in result data.");
            }
            return item;
        }
    }
}
