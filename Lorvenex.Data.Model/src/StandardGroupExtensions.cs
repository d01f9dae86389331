/*
 * Extension methods that apply or strip info names on every standard of a StandardGroup, and
 * OrganizerExport calls them for each exported group. Each method gathers the group's standards
 * list plus the group-level standard. It wraps each standard alone in a single-part
 * StandardFascadeCursor, with type NotRelevant and the default device families, and calls the
 * matching fascade method.
 */
namespace Lorvenex.Data
{
    using System;
    using System.Linq;

    using Lorvenex.Data.Model;

    /// <summary>
    /// The standard group extension methodes.
    /// </summary>
    public static class StandardGroupExtensions
    {
        /// <summary>
        /// Sets the infonames of all standards.
        /// </summary>
        /// <param name="group">The group.</param>
        public static void SetInfoNames(this StandardGroup group)
        {
            CheckThis(group);

            // The null-conditional gives null when StandardData is null, so a group without
            // standard data is left untouched.
            var standards = group.StandardData?.Standards;
            if (standards == null)
            {
                return;
            }

            var groupData = group.GroupData;
            // A null GroupData also ends the method early, so even a non-empty standards list is
            // skipped in that case.
            if (groupData == null)
            {
                return;
            }

            // The group-level standard is appended after the list and nulls are dropped; for
            // example, two listed standards and a null GroupData.Standard give two fascades.
            var allStandards = standards.Concat(new[] { groupData.Standard }).Where(s => s != null);
            foreach (Standard standard in allStandards)
            {
                var fascade = new StandardFascade(StandardFascadeType.NotRelevant, new StandardFascadeCursor(new[] { new StandardFascadeCursorPart(standard, true) }), DeviceFamily.DefaultFamilies);
                fascade.SetInfoNames();
            }
        }

        /// <summary>
        /// Removes the unsaved infonames from all standards.
        /// </summary>
        /// <param name="group">The group.</param>
        public static void RemoveInfoNames(this StandardGroup group)
        {
            CheckThis(group);

            // Uses the same guards as SetInfoNames, so both methods visit the same set of
            // standards.
            if (group.StandardData?.Standards == null)
            {
                return;
            }

            if (group.GroupData == null)
            {
                return;
            }

            var allStandards = group.StandardData.Standards.Concat(new[] { group.GroupData.Standard }).Where(s => s != null);
            foreach (Standard standard in allStandards)
            {
                var fascade = new StandardFascade(StandardFascadeType.NotRelevant, new StandardFascadeCursor(new[] { new StandardFascadeCursorPart(standard, true) }), DeviceFamily.DefaultFamilies);
                fascade.RemoveInfoNames();
            }
        }

        /// <summary>
        /// Check if the group is valid.
        /// </summary>
        /// <param name="group">The group.</param>
        private static void CheckThis(StandardGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group", "StandardGroup is null.");
            }
        }
    }
}
