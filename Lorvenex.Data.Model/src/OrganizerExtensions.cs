namespace Lorvenex.Data
{
    using System;

    /// <summary>
    /// Define extension methods for the organizer class.
    /// </summary>
    public static class OrganizerExtensions
    {
        /// <summary>
        /// Gets the Parameter1.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>The PArameter1 value or null if not existing.</returns>
        public static OrganizerParameter GetParameter1(this Organizer organizer)
        {
            CheckThis(organizer);

            // GetItem returns null when the organizer has no item with this id, and the caller
            // gets that null.
            return organizer.GetItem<OrganizerParameter>(NumberRange.Id_OrganizerParameter1.Id);
        }

        /// <summary>
        /// Gets the Parameter2.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>The Parameter2 value or null if not existing.</returns>
        public static OrganizerParameter GetParameter2(this Organizer organizer)
        {
            CheckThis(organizer);

            return organizer.GetItem<OrganizerParameter>(NumberRange.Id_OrganizerParameter2.Id);
        }

        /// <summary>
        /// Gets the Parameter3.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>The Parameter3 value or null if not existing.</returns>
        public static OrganizerParameter GetParameter3(this Organizer organizer)
        {
            CheckThis(organizer);

            return organizer.GetItem<OrganizerParameter>(NumberRange.Id_OrganizerParameter3.Id);
        }

        /// <summary>
        /// Gets the Parameter4.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>The Parameter4 value or null if not existing.</returns>
        public static OrganizerParameter GetParameter4(this Organizer organizer)
        {
            CheckThis(organizer);

            return organizer.GetItem<OrganizerParameter>(NumberRange.Id_OrganizerParameter4.Id);
        }

        /// <summary>
        /// Gets the Parameter5.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>The Parameter5 value or null if not existing.</returns>
        public static OrganizerParameter GetParameter5(this Organizer organizer)
        {
            CheckThis(organizer);

            return organizer.GetItem<OrganizerParameter>(NumberRange.Id_OrganizerParameter5.Id);
        }

        /// <summary>
        /// Gets the parameter by index.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <param name="i">The index(1-3).</param>
        /// <returns>The parameter.</returns>
        /// <exception cref="ArgumentNullException">organizer is null.</exception>
        public static OrganizerParameter GetParameter(this Organizer organizer, int i)
        {
            // Only 1 to 3 are accepted here, although GetParameter4 and GetParameter5 exist. Any
            // other number, such as 0 or 4, throws ArgumentException.
            switch (i)
            {
                case 1:
                    return GetParameter1(organizer);
                case 2:
                    return GetParameter2(organizer);
                case 3:
                    return GetParameter3(organizer);
                default:
                    throw new ArgumentException("Only 1-3 are valid parameter numbers.", "i");
            }
        }

        /// <summary>
        /// Check if the organizer is valid.
        /// </summary>
        /// <param name="value">The value.</param>
        private static void CheckThis(Organizer value)
        {
            if (value == null)
            {
                // The text is passed as the parameter name, not as the message.
                throw new ArgumentNullException("Standard is null.");
            }
        }
    }
}
