using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Data
{
    /// <summary>
    /// Contains information about a organizer.
    /// This information is stored together with the measurement unit
    /// and makes it possible to provide additional information about a measure series or standard to the user.
    /// <para>
    /// The information can be viewed and changed in the SpectroPilot. It emerges from the dialog 
    /// settings of the SpectroPilot, which opens on the parameter switch.
    /// </para>
    /// </summary>
    public class OrganizerInfo
    {
        /// <summary>
        /// Backing field for DisplayName. It may hold null or empty, which the getter replaces with
        /// a fallback.
        /// </summary>
        private string displayName;

        /// <summary>
        /// Initializes a new instance of <see cref="OrganizerInfo"/>.
        /// </summary>
        public OrganizerInfo()
        {
            // Parameter1List starts empty rather than null. The setter still accepts null.
            Parameter1List = new List<string>();
        }

        /// <summary>
        /// Gets the first name of a model in the definition.
        /// </summary>
        public string FirstModelName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a display name for the organizer.
        /// This can be either a custom name or the name of the first
        /// model in the definition if the custom name is null or empty
        /// </summary>
        public string DisplayName
        {
            // Falls back to FirstModelName when the custom name is null or empty, and never
            // returns null. E.g. a custom name "" with FirstModelName "M1" reads "M1". With both
            // null it reads as an empty string.
            get => string.IsNullOrEmpty(this.displayName) ? (FirstModelName ?? string.Empty) : (displayName ?? string.Empty);
            // Stored as given, so reading it back can return a different value than the one set.
            set => this.displayName = value;
        }

        /// <summary>
        /// Gets the index of the organizer.
        /// This index can be changed by the user in the instrument
        /// to define the priority of organizers during a identification process.
        /// 
        /// In addition to the order in the instrument and thus
        /// the internal list of all organizer. Each organizer
        /// has this index associated with him, which is queried
        /// from the instrument and is easy to compare when fetching a list.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// A list of all definition names contained in the organizer.
        /// </summary>
        public List<string> Parameter1List
        {
            get;
            set;
        }

        /// <summary>
        /// A guid as identification of the organizer.
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// The Timestamp of the organizer. Only used if new organizers should be created.
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get;
            set;
        }
    }
}
