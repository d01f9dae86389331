using System;
using System.Linq;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml {
    [SerializerVersion(1)]
    public class XmlStandardSerializerEx : XmlStandardSerializer {
        public XmlStandardSerializerEx() {
        }
        /// <summary>
        /// Migrates a standard (<see cref="Lorvenex.Data.Standard"/>) from a specified version to the latest version.
        /// </summary>
        /// <param name="item">The standard itself (<see cref="Lorvenex.Data.Standard"/>).</param>
        /// <param name="xElement">The <see cref="XElement"/> which represents the <paramref name="item"/>.</param>
        /// <param name="sourceVersion">The version of elements which are deserialized.</param>
        /// <returns>The migrated <paramref name="item"/> object.</returns>
        public override object MigrateItem(object item, XElement xElement, int sourceVersion) {
            if (sourceVersion == 1) {
                if (item is Standard s) {
                    // The steps are chained and ordered. Each step sets the version that the next
                    // check looks for, so a 1.0 standard passes through 1.1 and 1.2 to reach 1.3
                    // in one call.
                    if (s.Version.Minor == 0) MigrateV1_0ToV1_1(s);

                    if (s.Version.Minor == 1) MigrateV1_1ToV1_2(s);

                    if (s.Version.Minor == 2) MigrateV1_2ToV1_3(s);
                } else {
                    throw new System.InvalidOperationException("Can only migrate valid standards.");
                }
            }


            return item;
        }


        private void MigrateV1_0ToV1_1(Standard standard) {
            // The factors are only copied when both method items exist as enums and the E sub
            // method is combined with dEDINmod or dEFord. In every other case only the version is
            // raised.
            if (standard.Items.FirstOrDefault(i => i.Id == NumberRange.Id_StandardToleranceMethode.Id) is DataValueEnum methodeItem &&
               standard.Items.FirstOrDefault(i => i.Id == NumberRange.Id_StandardSubToleranceMethode.Id) is DataValueEnum subMethodeItem) {
                if (methodeItem.Value == ToleranceMethodeEnum.dEDINmod || methodeItem.Value == ToleranceMethodeEnum.dEFord ) {
                    if (subMethodeItem.Value == ToleranceSubMethodeEnum.E) {
                        var scaleSettingsCollection = standard.Items.OfType<ScaleSettings>().ToList();

                        // The set with Id_ColorParameterSets15 is the source. Its tolerance
                        // factors are copied to the sets N15, 25, 45, 75 and 110. SingleOrDefault
                        // throws if an Id occurs more than once.
                        if (scaleSettingsCollection.SingleOrDefault(s => s.Id == NumberRange.Id_ColorParameterSets15.Id) is ScaleSettings dye15) {

                            var setting15 = dye15.Items.OfType<ScaleTolerance>().ToList();

                            var ids = new[] {
                                NumberRange.Id_ColorParameterSetsN15.Id,
                                NumberRange.Id_ColorParameterSets25.Id,
                                NumberRange.Id_ColorParameterSets45.Id,
                                NumberRange.Id_ColorParameterSets75.Id,
                                NumberRange.Id_ColorParameterSets110.Id
                            };

                            foreach (var id in ids) {
                                if (scaleSettingsCollection.SingleOrDefault(s => s.Id == id) is ScaleSettings ss) {

                                    // Only tolerances whose Id lies between dL and dH inclusive
                                    // are updated, and only when the source set holds a tolerance
                                    // with the same Id.
                                    foreach (var tollerance in ss.Items.OfType<ScaleTolerance>().Where(s => s.Id >= NumberRange.Id_ColorParameterSet_dL.Id && s.Id <= NumberRange.Id_ColorParameterSet_dH.Id)) {
                                        if (setting15.FirstOrDefault(t => t.Id == tollerance.Id) is ScaleTolerance source) {
                                            tollerance.Factor = source.Factor;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            standard.Version = new Version(1, 1);
        }


        private void MigrateV1_1ToV1_2(Standard standard) {
            // Das headerSettings Element gibt es erstmals in der V1.2 des Standards. Durch diese wird 
            // der Spectogride noch ohne Gruppenstandards und normalen LorvenexMac standards synchronisiert.

            var spectroGuideSettings = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(s => s.IsForFamily(DeviceFamily.SpectroGuideFamily.Id));


            // ist es ein Gruppenstandard
            if (Scope<StandardSerializerContext>.Current?.Group != null) {
                var sgGroup = Scope<StandardSerializerContext>.Current.Group;

                var spectroGuideGroupSettings = sgGroup.Items.OfType<DeviceFamilySettings>()
                   .FirstOrDefault(s => s.IsForFamily(DeviceFamily.SpectroGuideFamily.Id));

                // Betrachtung des S2G Standards
                // gibt es ein S2G element im standard?
                if (spectroGuideSettings != null) {
                    // liegt der dE Star Modus vor?
                    if (spectroGuideGroupSettings?.GetItem<DataValueEnum>(5)?.Value == SpectroGuideToleranceMethodeEnum.dEStar) {
                        FixS2GStandardForGroup(spectroGuideGroupSettings, spectroGuideSettings);
                    }
                }

                // Betrachtung LorvenexMac Standards
                if (sgGroup.GetItem<DataValueEnum>(5)?.Value == ToleranceMethodeEnum.dEStar ) {
                    FixLorvenexMacStandardForGroup(sgGroup, standard);
                }
            } else {  // nein, es ist ein normal standard
                // Betrachtung des S2G Standards
                // gibt es ein S2G element im standard?
                if (spectroGuideSettings != null) {
                    // liegt der dE Star Modus vor?
                    if (spectroGuideSettings.GetItem<DataValueEnum>(5)?.Value == SpectroGuideToleranceMethodeEnum.dEStar) {
                        FixS2GStandard(spectroGuideSettings);
                    }
                }

                // Betrachtung LorvenexMac Standards
                if (standard.GetItem<DataValueEnum>(5)?.Value == ToleranceMethodeEnum.dEStar  ) {
                    FixLorvenexMacStandard(standard);
                }
            }

            standard.Version = new Version(1, 2);
        }


        /// <summary>
        /// Passt die Toleranzangabe im alten LORVENEX-mac dE* Modus an an.
        /// Der Factor in den M3-M7 Toleranzen wird auf den MaxFailed Wert des M2 Toleranzbereichs (dE M00) gesetzt.
        /// Der aktuelle MaxWarning Wert in den M3-M7 gruppen wird entsprechend neu kalkuliert.
        /// </summary>
        private void FixLorvenexMacStandard(Standard standard) {

            // M3-M7 MaxFailed = 1
            // entspreched Warning / MaxFailed (aktiv) = Warning (neu) / 1
            // demnach => Warning (neu) = Warning / MaxFailed

            var m00 = standard.Items.OfType<ScaleSettings>().First(i => i.Id >= 85 && i.Id <= 210 && i.GetItem<ScaleTolerance>(2) != null).GetItem<ScaleTolerance>(2);

            var f = m00.MaxFailed;
            var l = m00.MaxWarning;

            var nonM3DirectWarning = standard.GetItem<DataValueBool>(NumberRange.Id_ColorParameterSet_DirectWarningMode.Id)?.Value == true;
            // In direct warning mode the method returns after the M2 values have been read but
            // before any M3-M7 tolerance is changed.
            if (nonM3DirectWarning) return;


            // zunächst alle scaleSettings holen für die wir Anpassungen vornehmen müssen

            foreach (var scaleSettings in standard.Items.OfType<ScaleSettings>().Where(i => i.Id >= 85 && i.Id <= 210)) {
                for(int id = 3; id < 8; id++) {
                    if (scaleSettings.GetItem<ScaleTolerance>(id) is ScaleTolerance m37) {
                        m37.Factor = f;
                        // Rescales the warning limit to keep its ratio to the failed limit equal
                        // to the M2 ratio l/f. For example, with f = 2 and l = 1.5, a MaxFailed of
                        // 4 gives a new MaxWarning of 1.5 * 4 / 2 = 3. If f is null, the result is
                        // null.
                        m37.MaxWarning = l * m37.MaxFailed / f;

                        if (m37.IsSymmetric == false) {
                            m37.MinWarning = l * m37.MinFailed / f;
                        }
                    }
                }
            }


        }

        private static void FixLorvenexMacStandardForGroup(Standard group, Standard standard) {

            // M3-M7 MaxFailed = 1
            // entspreched Warning / MaxFailed (aktiv) = Warning (neu) / 1
            // demnach => Warning (neu) = Warning / MaxFailed

            var m00 = group.Items.OfType<ScaleSettings>().First(i => i.Id >= 85 && i.Id <= 210 && i.GetItem<ScaleTolerance>(2) != null).GetItem<ScaleTolerance>(2);

            var f = m00.MaxFailed;
            var l = m00.MaxWarning;

            var nonM3DirectWarning = standard.GetItem<DataValueBool>(NumberRange.Id_ColorParameterSet_DirectWarningMode.Id)?.Value ?? false;


            // zunächst alle scaleSettings holen für die wir Anpassungen vornehmen müssen
            foreach (var scaleSettings in standard.Items.OfType<ScaleSettings>().Where(i => i.Id >= 85 && i.Id <= 210)) {
                // This tolerance is id 2, the M2 range, not M3-M7. Its factor and limits are
                // cleared and its target is taken from the group when it has none, so the values
                // come from the group standard.
                var m2 = scaleSettings.GetItem<ScaleTolerance>(2);
                if (m2 != null) {
                    m2.Factor = null;
                    m2.MaxFailed = null;
                    m2.MaxWarning = null;

                    if (m2.Target == null) {
                        // der FixLorvenexMacStandard wird nur für die Standards aufgerufen, in denen der header?
                        // entsprechend zu berücksichtigen
                        // vorhanden ist, u. U. steht daher hier kein m2 Wert zur verfügung, deswegen hier der Zwangs get.
                        m2.Target = group.Items.OfType<ScaleSettings>().First(i => i.Id == scaleSettings.Id).GetItem<ScaleTolerance>(2).Target;
                    }

                    // Unlike FixLorvenexMacStandard, this reads the direct warning flag from the
                    // standard and only skips the M3-M7 loop, not the M2 reset above it.
                    if (nonM3DirectWarning == false) {
                        for (int id = 3; id < 8; id++) {
                            // Tolerances 3 to 7 that a scale settings in range does not hold are
                            // skipped.
                            if (!(scaleSettings.GetItem<ScaleTolerance>(id) is ScaleTolerance tolerance)) continue;
                            tolerance.Factor = null;
                            tolerance.MaxWarning = l * tolerance.MaxFailed / f;
                            if (tolerance.IsSymmetric == false) {
                                tolerance.MinWarning = l * tolerance.MinFailed / f;
                            }
                        }
                    }
                }
            }
        }

        private static void FixS2GStandard(DeviceFamilySettings spectroGuideSettings) {
            // M3-M7 MaxFailed = 1
            // entspreched Warning / MaxFailed (aktiv) = Warning (neu) / 1
            // demnach => Warning (neu) = Warning / MaxFailed

            var f = spectroGuideSettings.Items.OfType<ScaleSettings>().First(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0)).GetItem<ScaleTolerance>(2).MaxFailed;
            var l = spectroGuideSettings.Items.OfType<ScaleSettings>().First(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0)).GetItem<ScaleTolerance>(2).MaxWarning;


            // zunächst alle scaleSettings holen für die wir Anpassungen vornehmen müssen
            foreach (var scaleSettings in spectroGuideSettings.Items.OfType<ScaleSettings>().Where(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0))) {
                for (int id = 3; id < 8; id++) {
                    if (scaleSettings.GetItem<ScaleTolerance>(id) is ScaleTolerance m37) {
                        // The factor is left unchanged here, whereas the group variant clears it.
                        m37.MaxWarning = l * m37.MaxFailed / f;
                        if (m37.IsSymmetric == false) {
                            m37.MinWarning = l * m37.MinFailed / f;
                        }
                    }
                }
            }
        }

        private static void FixS2GStandardForGroup(DeviceFamilySettings sgGroup, DeviceFamilySettings spectroGuideSettings) {
            // M3-M7 MaxFailed = 1
            // entspreched Warning / MaxFailed (aktiv) = Warning (neu) / 1
            // demnach => Warning (neu) = Warning / MaxFailed

            var f = sgGroup.Items.OfType<ScaleSettings>().First(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0)).GetItem<ScaleTolerance>(2).MaxFailed;
            var l = sgGroup.Items.OfType<ScaleSettings>().First(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0)).GetItem<ScaleTolerance>(2).MaxWarning;


            // zunächst alle scaleSettings holen für die wir Anpassungen vornehmen müssen
            foreach (var scaleSettings in spectroGuideSettings.Items.OfType<ScaleSettings>().Where(i => new[] { 108, 92, 4500 }.Contains(i.Id ?? 0))) {
                for (int id = 3; id < 8; id++) {
                    // As in the LorvenexMac group variant, tolerances 3 to 7 that a matching
                    // scale does not hold are skipped.
                    if (!(scaleSettings.GetItem<ScaleTolerance>(id) is ScaleTolerance tolerance)) continue;
                    tolerance.Factor = null;
                    tolerance.MaxWarning = l * tolerance.MaxFailed / f;
                    if (tolerance.IsSymmetric == false) {
                        tolerance.MinWarning = l * tolerance.MinFailed / f;
                    }
                }
            }
        }

        private void MigrateV1_2ToV1_3(Standard standard) {

            /*
   Auf deiesem Wege führen wir für die LorveNex-mac die Gruppierung von Werten für M3-M7 ein.
   Dazu nehmen wir die Werte für die komplette Reihe M3.-M7. und legen statt dieser für 
   Horizontal und Vertical entsprechend Abweichungswerte ab.
             */

            var macColorIndexSettings = standard.Items.OfType<ScaleSettings>()
                .FirstOrDefault(s => (s.Id == 9075 || s.Id == 9045) && s.IsEnabled == true);

            // The Id 9075 marks the M3 variant of the colour index. Its new settings Id is shifted
            // by 3 further down.
            bool isM3Index = macColorIndexSettings?.Id == 9075;

            // Scale Ids from 9020 to 9025 mean the grouping already exists, so the standard is not
            // changed a second time.
            var alreadyGroupedColorIndexSettings = standard.Items.OfType<ScaleSettings>()
                .Any(s => (s.Id ?? 0) >= 9020 && (s.Id ?? 0) <= 9025);

            if (macColorIndexSettings != null && alreadyGroupedColorIndexSettings == false) {
                // The first nested scale settings is taken as the source. First throws if the
                // enabled colour index has none.
                var src = macColorIndexSettings.Items.OfType<ScaleSettings>().First();
                var settings = new ScaleSettings(true);
                settings.Id = src.Id;
                if (isM3Index) {
                    settings.Id += 3;
                }

                var isDarkFirst = src.GetValueBool(1);
                var targetWavelength = src.GetValueBool(3);
                var ukea = src.GetValueFloat(4);

                settings.SetValueBool(1, isDarkFirst);
                settings.SetValueBool(3, targetWavelength);
                settings.SetValueFloat(4, ukea);
                // The tint mode at value 5 is carried over only for the 45 tinting strength user
                // wavelength scale.
                if (src.Id == NumberRange.Id_LorvenexMacTintingStrengthUserWavelength45.Id) {
                    var tintModeType = src.GetValueInt32(5);
                    settings.SetValueInt32(5, tintModeType);
                }

                // Both groups start from the same M2 limits of the source scale. They are stored
                // as asymmetric range tolerances, so the min and max limits stay independent. This
                // line assumes tolerance 2 exists.
                var src1 = src.GetItem<ScaleTolerance>(2);

                var horizontalTolerances = new ScaleToleranceGroup(ToleranceGroup.Horizontal.Guid);
                settings.Items.Add(horizontalTolerances);

                var verticalTolerances = new ScaleToleranceGroup(ToleranceGroup.Vertical.Guid);
                settings.Items.Add(verticalTolerances);

                horizontalTolerances.Items.Add(new ScaleTolerance(NumberRange.Id_LorvenexMacColorIndexScaleGroupTolerance.Id)
                {
                    MaxFailed = src1.MaxFailed,
                    MaxWarning = src1.MaxWarning,
                    MinWarning = src1.MinWarning,
                    MinFailed = src1.MinFailed,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Range
                }
               );

                verticalTolerances.Items.Add(new ScaleTolerance(NumberRange.Id_LorvenexMacColorIndexScaleGroupTolerance.Id)
                {
                    MaxFailed = src1.MaxFailed,
                    MaxWarning = src1.MaxWarning,
                    MinWarning = src1.MinWarning,
                    MinFailed = src1.MinFailed,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Range
                }
                );

                // The grouped scale is added next to the existing colour index settings, which are
                // left in place.
                standard.Items.Add(settings);
            }




            // The version is set to 1.3 even when no grouping was added.
            standard.Version = new Version(1, 3);
        }
    }
}
