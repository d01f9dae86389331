using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// Represents a device family and whether it is enabled
    /// </summary>
    public class DeviceFamilySettings : DataValueCollection
    {
        private bool isEnabled;
        private Guid familyId;
        private Guid[] additionalFamilies;

        /// <summary>
        /// With no family given, FamilyId is Guid.Empty until something sets it.
        /// </summary>
        public DeviceFamilySettings()
        {
            FamilyId = System.Guid.Empty;
        }

        public DeviceFamilySettings(Guid familyId)
        {
            FamilyId = familyId;
        }

        /// <summary>
        /// Creates a DeviceFamilySettings object where any of the passed in guids
        /// count as matches
        /// </summary>
        /// <param name="families"></param>
        public DeviceFamilySettings(IEnumerable<Guid> families)
        {
            Lorvenex.Internal.Guard.ThrowArgumentNullException(families);
            // The sequence is copied once, so a lazy source is enumerated only a single time.
            var famlist = families.ToList();
            // An empty sequence leaves FamilyId as Guid.Empty and AdditionalFamilies null, so only
            // Guid.Empty matches.
            if (famlist.Count == 0)
            {
                FamilyId = System.Guid.Empty;
                return;
            }
            // The first guid becomes FamilyId and the rest become AdditionalFamilies, so three
            // guids give one FamilyId and a two-element AdditionalFamilies array.
            FamilyId = famlist[0];
            if (famlist.Count > 1)
                additionalFamilies = famlist.GetRange(1, famlist.Count - 1).ToArray();
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(value, out isEnabled);
        }

        /// <summary>
        /// A new array is built on every read, so changing it never changes this object; FamilyId
        /// is always first.
        /// </summary>
        public Guid[] AllFamilies
        {
            get
            {
                if (AdditionalFamilies == null)
                    return new[] { FamilyId };

                return new[] { FamilyId }.Concat(AdditionalFamilies).ToArray();
            }
        }

        /// <summary>
        /// The ID of family we check for
        /// </summary>
        internal Guid FamilyId
        {
            get => familyId;
            set => SetProperty(value, out familyId);
        }

        /// <summary>
        /// There can be some rare ocassions where we need to check for another family
        /// for example, the upgraded v3 meter
        /// has a different family than the normal one, this should only ever be used by
        /// 3rd party requests, and not our tests
        /// </summary>
        internal Guid[] AdditionalFamilies
        {
            get => additionalFamilies;
            set => SetProperty(value, out additionalFamilies);
        }

        /// <summary>
        /// Matches the primary family or any additional one; a null AdditionalFamilies just means
        /// only FamilyId counts.
        /// </summary>
        public bool IsForFamily(Guid family)
        {
            if (FamilyId == family)
                return true;
            else if (AdditionalFamilies?.Contains(family) == true)
                return true;
            return false;
        }
    }
}
