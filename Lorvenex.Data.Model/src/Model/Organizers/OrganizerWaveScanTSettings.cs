/*
 * Defines wave-scan check-zone settings, the per-zone standard, and the device-family settings
 * that create both. A zone can point at another zone of the same family as its panel match. The
 * link is stored as the other zone's Guid and resolved on each read through the family's
 * CheckZones. When a zone is about to be removed, the family clears the panel match of every zone
 * that resolves to it.
 */
using System;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.WaveScan;
using Lorvenex.Data.Math;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerWaveScanCheckZoneSettings :
        OrganizerCheckZoneSettings
    {
        public InheritancePropertyString Group { get; }

        /// <summary>
        /// Backing store for PanelMatch; Guid.Empty and an absent current value both mean no match.
        /// </summary>
        protected InheritancePropertyGuid PanelMatchIntern { get; }

        public OrganizerWaveScanCheckZoneStandard Standard { get; }


        /// <summary>
        /// Delegates with null settings.
        /// </summary>
        public OrganizerWaveScanCheckZoneSettings(OrganizerFascade root, OrganizerWaveScanDeviceFamilySettings parent)
            : this(root, parent, null)
        {
        }

        public OrganizerWaveScanCheckZoneSettings(OrganizerFascade root, OrganizerWaveScanDeviceFamilySettings parent, CheckZoneSettings settings)
            : base(root, parent, settings, -90)
        {
            PanelMatchIntern = AddProp(new InheritancePropertyGuid(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZonePanelMatch), Guid.Empty));
            this.Group = AddProp(new InheritancePropertyString(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZoneGroup), null));

            // The standard is added after this zone's own properties exist.
            this.Standard = Add(new OrganizerWaveScanCheckZoneStandard(root, this));
        }


        /// <summary>
        /// The getter resolves the stored Guid on every read, so it returns null once no zone in
        /// the family carries that Guid.
        /// </summary>
        public OrganizerWaveScanCheckZoneSettings PanelMatch
        {
            get
            {
                var parentWaveScanFamily = this.Parent as OrganizerWaveScanDeviceFamilySettings;
                // Returns null when the parent is not a wave-scan family, when no own value is
                // set, or when the value is Guid.Empty.
                if (parentWaveScanFamily == null || !PanelMatchIntern.HasCurrentValue || PanelMatchIntern.Value == Guid.Empty)
                {
                    return null;
                }

                return parentWaveScanFamily.CheckZones
                    .FirstOrDefault(c => c.CheckZoneSettings.Guid == PanelMatchIntern.Value);
            }
            set
            {
                // Null removes this zone's own value rather than writing Guid.Empty; the getter
                // treats both as no match.
                if (value == null)
                {
                    PanelMatchIntern.ClearCurrent();
                }
                else
                {
                    PanelMatchIntern.Value = value.CheckZoneSettings.Guid;
                }
                // Raised on every set, null included, so bindings re-read the resolved zone.
                RaisePropertyChanged(() => PanelMatch);
            }
        }

        /// <summary>
        /// Group is never made default; every other property follows the base decision.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (property == Group)
                return false;
            return base.OnCanMakeDefault(property);
        }
    }

    /// <summary>
    /// Standard-Informationen einer Prüffläche eines Wave-Scan-Messgeräts
    /// </summary>
    public class OrganizerWaveScanCheckZoneStandard :
        OrganizerCheckZoneStandard
    {
        public InheritancePropertyInt32 ScanLength { get; }
        public InheritancePropertyInt32 CountMeasure { get; }

        public OrganizerWaveScanCheckZoneStandard(OrganizerFascade root, OrganizerWaveScanCheckZoneSettings parent)
            : base(root, parent)
        {
            // Scan length defaults to 10 and the measure count to 3.
            ScanLength = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardScanLength), 10));
            CountMeasure = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3));
        }
    }

    public class OrganizerWaveScanDeviceFamilySettings :
        OrganizerDeviceFamilySettings<OrganizerWaveScanCheckZoneSettings, OrganizerWaveScanDeviceFamilyStandard>
    {
        public OrganizerWaveScanDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily[] families)
            : base(root, parent, families)
        {
            // True only for exactly one family that is WaveScanTFamily; a list of WaveScanTFamily
            // plus any other family gives false.
            var isWaveScanT = families.Length == 1 && families[0] == DeviceFamily.WaveScanTFamily;
            Standard = Add(new OrganizerWaveScanDeviceFamilyStandard(root, this, isWaveScanT));
        }

        /// <summary>
        /// Builds each zone wrapper bound to this family and its root.
        /// </summary>
        protected override OrganizerWaveScanCheckZoneSettings CreateCheckZoneSetting(CheckZoneSettings settings)
        {
            return new OrganizerWaveScanCheckZoneSettings(Root, this, settings);
        }

        protected override void OnCheckZoneRemoving(OrganizerWaveScanCheckZoneSettings item)
        {
            // Base removal handling runs first. Then every zone whose PanelMatch resolves to the
            // removed item is set to null, which clears its stored Guid. The lookup goes through
            // CheckZones, so a zone matches only while the removed item is still listed there.
            base.OnCheckZoneRemoving(item);

            // Gegenprüffläche auf etwaige Referenzen des gelöschten entfernen
            CheckZones
                .Where(z => z.PanelMatch == item)
                .ForEach(z => z.PanelMatch = null);
        }
    }
}
