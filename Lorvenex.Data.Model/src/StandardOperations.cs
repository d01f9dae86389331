/*
 * Creates, copies, serializes and rearranges Standard objects, which hold measurement settings and
 * can also act as groups of standards. Every creation path ends in a Standard built with model
 * version 1.3 and a Guid. The Default variants wrap that standard in a StandardFascade over a
 * one-part StandardFascadeCursor and call MakeDefault to fill in recommended settings. Copy
 * round-trips a standard through XML, and the move operations build cursors from copies and groups
 * so a fascade can merge or split a standard's own and inherited settings. Most methods that build
 * fascades raise the static ModelGuard.IsStoped flag, and all of them clear it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Model.CloudRunner;
using Lorvenex.Data.Model.HazeGard;
using Lorvenex.Data.Model.MicroGloss;
using Lorvenex.Data.Model.Spectro2Profiler;
using Lorvenex.Data.Model.SpectroGuide;
using Lorvenex.Data.Model.WaveScan;
using Lorvenex.Data.Xml;

namespace Lorvenex.Data {
    /// <summary>
    /// Holds no state of its own; the only shared state its methods touch is ModelGuard.IsStoped,
    /// read through the type name and therefore process-wide, which is set while fascades rewrite a
    /// model.
    /// </summary>
    public static class StandardOperations {

        /// <summary>
        /// Draws a fresh random Guid and delegates to the (Guid, string) overload, so a standard
        /// named this way always gets a new identity.
        /// </summary>
        public static Standard CreateStandard ( string name ) {
            return CreateStandard ( Guid.NewGuid (), name );
        }

        /// <summary>
        /// Same as the named overload but leaves the name to whatever the Standard constructor
        /// sets.
        /// </summary>
        public static Standard CreateStandard () {
            return CreateStandard ( Guid.NewGuid () );
        }

        /// <summary>
        /// The caller's Guid is used unchanged, so two calls with the same Guid give standards
        /// whose Guid values are equal.
        /// </summary>
        public static Standard CreateStandard ( Guid guid ) {
            return  new Standard ( new Version ( 1, 3 ), guid );
        }

        /// <summary>
        /// Shares the fixed model version 1.3 with the other constructor call; both must change
        /// together if the version moves.
        /// </summary>
        public static Standard CreateStandard ( Guid guid, string name ) {
            return  new Standard ( new Version ( 1, 3 ), guid, name );
        }

        /// <summary>
        /// Создает группу с рекомендованными настройками.
        /// </summary>
        /// <param name="name">Имя группы</param>
        public static Standard CreateDefaultGroup ( string name,  IEnumerable<DeviceFamily> families ) {
            // Passing null skips the tolerance override in the three-argument overload, so only
            // MakeDefault decides the group's tolerance method.
            return CreateDefaultGroup ( name, families, null );
        }


        /// <summary>
        /// Создает группу с рекомендованными настройками.
        /// </summary>
        /// <param name="name">Имя группы</param>
        public static Standard CreateDefaultGroup ( string name,  IEnumerable<DeviceFamily> families, UserTypeValue toleranceMethod ) {
            // The try/finally resets IsStoped even when fascade construction or MakeDefault
            // throws, so a failure here does not leave the flag set for later callers.
            try {
                // Set before any settings are written and cleared only in the finally block below.
                ModelGuard.IsStoped = true;

                Standard groupStandard = CreateStandard ();
                // CreateStandard supplies only Guid; ChangeGuid is a separate value and is set
                // here to a second new Guid.
                groupStandard.ChangeGuid = Guid.NewGuid ();
                groupStandard.Name = name;
                // The cursor has exactly one part, the new standard itself, passed with the true
                // flag.
                var groupCursor = new StandardFascadeCursor ( new[] { new StandardFascadeCursorPart ( groupStandard, true ) } );
                // The fascade sees only settings for the given device families, so MakeDefault
                // fills recommendations just for those families.
                var groupFascade = new StandardFascade ( StandardFascadeType.Group, groupCursor, families );
                // The override runs only when the caller supplied a method and the fascade exposes
                // a tolerance method; with either missing, MakeDefault alone chooses.
                if ( groupFascade.ToleranceMethode != null && toleranceMethod != null ) {
                    // The method is written both as the default and as the current value, before
                    // MakeDefault runs.
                    groupFascade.ToleranceMethode.DefaultValue = toleranceMethod;
                    groupFascade.SetToleranceMethode ( toleranceMethod, false );
                }
                // The result is read back through groupStandard itself, the object handed to the
                // cursor part above.
                groupFascade.MakeDefault ();
                return groupStandard;
            }
            finally {
                ModelGuard.IsStoped = false;
            }
        }

        /// <summary>
        /// No fascade is built here, so no recommended settings are filled in and IsStoped is left
        /// untouched; only the name and ChangeGuid are set.
        /// </summary>
        public static Standard CreateDefaultStandard ( string name ) {
            var standard = CreateStandard ();
            standard.Name = name;
            standard.ChangeGuid = Guid.NewGuid ();
            return standard;
        }

        /// <summary>
        /// SetNameUnsafe replaces the Name setter, and Guid is replaced with another new Guid after
        /// CreateStandard already assigned one.
        /// </summary>
        public static Standard CreateDefaultStandardWithUnsafeName ( string name ) {
            var standard = CreateStandard ();
            standard.SetNameUnsafe ( name );
            standard.Guid = Guid.NewGuid ();
            standard.ChangeGuid = Guid.NewGuid ();
            return standard;
        }

        /// <summary>
        /// Forwards with a null tolerance method, which leaves the tolerance choice to MakeDefault.
        /// </summary>
        public static Standard CreateDefaultIndividualStandard ( string name, IEnumerable<DeviceFamily> families ) {
            return CreateDefaultIndividualStandard ( name, families, null );
        }

        /// <summary>
        /// Follows the same steps as CreateDefaultGroup, including the Group fascade type, and
        /// differs only in the order of the two null checks.
        /// </summary>
        public static Standard CreateDefaultIndividualStandard ( string name, IEnumerable<DeviceFamily> families, UserTypeValue toleranceMethod ) {
            try {
                ModelGuard.IsStoped = true;

                var standard = CreateStandard ();
                standard.ChangeGuid = Guid.NewGuid ();
                standard.Name = name;
                var standardCursor = new StandardFascadeCursor ( new[] { new StandardFascadeCursorPart ( standard, true ) } );
                var standardFascade = new StandardFascade ( StandardFascadeType.Group, standardCursor, families );
                if ( toleranceMethod != null && standardFascade.ToleranceMethode != null ) {
                    standardFascade.ToleranceMethode.DefaultValue = toleranceMethod;
                    standardFascade.SetToleranceMethode ( toleranceMethod, false );
                }
                standardFascade.MakeDefault ();
                return standard;
            }
            finally {
                ModelGuard.IsStoped = false;
            }

        }

        /// <summary>
        /// Like CreateDefaultIndividualStandard with no tolerance override, but the name goes
        /// through SetNameUnsafe.
        /// </summary>
        public static Standard CreateDefaultIndividualStandardWithUnsafeName ( string name, IEnumerable<DeviceFamily> families ) {
            try {
                ModelGuard.IsStoped = true;

                var standard = CreateStandard ();
                standard.ChangeGuid = Guid.NewGuid ();
                standard.SetNameUnsafe ( name );
                var standardCursor = new StandardFascadeCursor ( new[] { new StandardFascadeCursorPart ( standard, true ) } );
                new StandardFascade ( StandardFascadeType.Group, standardCursor, families ).MakeDefault ();
                return standard;
            }
            finally {
                ModelGuard.IsStoped = false;
            }
        }

        /// <summary>
        /// Копирует переданный стандарт. При ошибке бросает исключение.
        /// </summary>
        /// <param name="withNewId">true, если созданный стандарт должен получить новый Id</param>
        public static Standard Copy ( Standard standard, bool withNewId = true ) {
            // Checked before serialization so a null input fails with ArgumentNullException
            // instead of failing inside the XML writer.
            if ( standard == null )
                throw new ArgumentNullException ( $"{nameof ( standard )}" );

            // Writes the whole standard to an in-memory XML document and parses it back with the
            // same Complete registry, so the writer and parser must agree on every element type
            // the standard contains.
            var document = new XmlElementWriter ( SerializerRegistries.Complete ).ToXmlDocument ( standard );
            var result = ( Standard ) new XmlElementParser ( SerializerRegistries.Complete ).Load ( document );
            // Only Guid is replaced; every other value in the result comes from the parsed XML.
            if ( withNewId )
                result.Guid = Guid.NewGuid ();
            return result;
        }

        /// <summary>
        /// Перемещает стандарт в указанную группу. Остальные стандарты группы остаются без изменений.
        /// Стандарт копируется.
        /// </summary>
        /// <param name="group">Новая группа</param>
        /// <param name="sourceGroup">Если передана не нулевая, то служит для вычисления настроек.</param>
        /// <param name="standard">Перемещаемый стандарт</param>
        public static void MakeStandardForGroup ( Standard group, Standard sourceGroup, Standard standard, IEnumerable<DeviceFamily> families ) {
            // Null is rejected up front; group and sourceGroup may each be null and select
            // different paths below.
            if ( standard == null ) {
                throw new ArgumentNullException ( nameof ( standard ) );
            }

            try {
                ModelGuard.IsStoped = true;
                // Remembers whether the caller gave no source group, before sourceGroup is
                // overwritten with the standard further down.
                bool old = sourceGroup == null;
                StandardFascade groupFascadeSource, groupFascade, standardFascade;
                // With no target group the standard is turned back into an individual standard
                // relative to sourceGroup.
                if ( group == null ) {
                    // Both groups null: nothing to compare against, so the method returns without
                    // changing the standard.
                    if ( sourceGroup == null ) {
                        return;
                    }
                    // Two parts: the source group first, then a copy of the standard passed with
                    // the true flag, so the fascade reads from the copy while the original is
                    // rebuilt below.
                    var standardCursor = new StandardFascadeCursor ( new[] {
                                                                               new StandardFascadeCursorPart ( sourceGroup ),
                                                                               new StandardFascadeCursorPart ( Copy ( standard ), true )
                                                                           } );
                    var standardFascade1 = new StandardFascade ( StandardFascadeType.Standard, standardCursor, families );

                    // Top-level ValueSettings items are kept as they are.
                    var standardCopyValueSettings = standard.Items.OfType<ValueSettings> ().ToList ();

                    // Each DeviceFamilySettings is reduced to its family list and its
                    // ValueSettings children; its other children are dropped.
                    var standardCopyDeviceFamilySettings = standard.Items.OfType<DeviceFamilySettings> ().Select ( s => new { SelectedFamilies = s.AllFamilies, Values = s.Items.OfType<ValueSettings> ().ToList () } ).ToList ();
                    // Clearing after the copy was taken is safe because the fascade above reads
                    // only from that copy.
                    standard.Items.Clear ();
                    standard.Items.AddRange ( standardCopyValueSettings );
                    foreach ( var o in standardCopyDeviceFamilySettings ) {
                        // A fresh DeviceFamilySettings is built from the saved families and
                        // receives only the saved ValueSettings.
                        var deviceFamilySettings = new DeviceFamilySettings ( o.SelectedFamilies );
                        standard.Items.Add ( deviceFamilySettings );
                        deviceFamilySettings.Items.AddRange ( o.Values );
                    }

                    // GetIndividual writes the individual settings back into the rebuilt standard,
                    // the object the caller passed in.
                    standardFascade1.GetIndividual ( standard );
                    return;

                }
                // With no source group the standard stands in for it, so it is compared against
                // the target group on its own.
                if ( sourceGroup == null ) {
                    sourceGroup = standard;
                }
                //станд порцию из копи группа
                groupFascadeSource = new StandardFascade ( StandardFascadeType.IndividualStandard,
                                                            new StandardFascadeCursor ( new[] {
                                                                                                  new StandardFascadeCursorPart ( group, true )
                                                                                              } ),
                                                            families );
                // группа сорса
                groupFascade = new StandardFascade ( StandardFascadeType.IndividualStandard,
                                                        new StandardFascadeCursor ( new[] {
                                                                                              new StandardFascadeCursorPart ( sourceGroup, true )
                                                                                          } ),
                                                        families );
                // стандарт 
                standardFascade = new StandardFascade ( StandardFascadeType.IndividualStandard,
                                                        new StandardFascadeCursor ( new[] {
                                                                                              new StandardFascadeCursorPart ( standard, true )
                                                                                          } ),
                                                        families );




                // Three one-part fascades are compared: groupFascadeSource wraps the target group,
                // groupFascade wraps the source group (or the standard), and standardFascade wraps
                // the standard that is changed. Tolerance is reconciled only when both groups
                // support this family.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.BYKmacFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.BYKmacFamily ) ) {
                    // Different tolerance methods in the two groups: the standard's own tolerance
                    // settings and method are cleared.
                    if ( groupFascade.ToleranceMethode.Value != groupFascadeSource.ToleranceMethode.Value ) {
                        standardFascade.ToleranceSettings.ClearCurrent ();
                        standardFascade.ToleranceMethode.ClearCurrent ();
                    }
                    else {
                        // Same method but it is dEValvivia and both groups carry sub-methods that
                        // differ: the standard's tolerance is cleared as well.
                        if ( ( groupFascade.ToleranceMethode.Value != null && groupFascade.ToleranceMethode.Value.Id == ToleranceMethodeEnum.dEValvivia.Id
                               && groupFascadeSource.ToleranceSettings.ToleranceSubMethode != null && groupFascade.ToleranceSettings.ToleranceSubMethode != null )
                             && ( groupFascadeSource.ToleranceSettings.ToleranceSubMethode.Value != groupFascade.ToleranceSettings.ToleranceSubMethode.Value ) ) {
                            standardFascade.ToleranceSettings.ClearCurrent ();
                            standardFascade.ToleranceMethode.ClearCurrent ();
                        }
                        else {
                            // Otherwise S-factor settings are reconciled only when all three
                            // fascades have them.
                            if ( groupFascadeSource.ToleranceSettings.SFactorsSettings != null &&
                                 standardFascade.ToleranceSettings.SFactorsSettings != null &&
                                 groupFascade.ToleranceSettings.SFactorsSettings != null ) {
                                var current = standardFascade.ToleranceSettings.SFactorsSettings;
                                var @new = groupFascade.ToleranceSettings.SFactorsSettings;
                                // Only a standard whose S-factors are not being edited and which
                                // has S-factors takes the AutoCalcSFactors value of the source
                                // group (groupFascade).
                                if ( !current.IsEdit && current.HasSFactors () ) {
                                    current.AutoCalcSFactors.SetValue ( @new.AutoCalcSFactors.Value, null );
                                }
                            }
                        }
                    }
                }

                // Only when the caller passed no source group does the fascade run its own
                // MakeStandardForGroup step.
                if ( old ) {
                    standardFascade.MakeStandardForGroup ();
                }


                // Each family block below runs only when both groups support that family; scales
                // are matched across the three fascades by PropertyCollection.Identifier.Id.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.CloudRunnerFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.CloudRunnerFamily ) ) {
                    var currentCloudRunnerSettings = groupFascade.CloudRunnerSettings.Children.OfType<CloudRunnerScaleSettings> ().ToList ();
                    var copyCloudRunnerSettings = standardFascade.CloudRunnerSettings.Children.OfType<CloudRunnerScaleSettings> ().ToList ();
                    // Iterates the target group's scales; copyScale is the standard's scale and
                    // currentScale the source group's scale with the same Id.
                    foreach ( var scale in groupFascadeSource.CloudRunnerSettings.Children.OfType<CloudRunnerScaleSettings> () ) {
                        int? id = scale.PropertyCollection.Identifier.Id;
                        CloudRunnerScaleSettings copyScale = copyCloudRunnerSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                        CloudRunnerScaleSettings currentScale = currentCloudRunnerSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                        // Example: target scale inactive, standard scale active, source scale
                        // inactive gives Deactivate on the standard's scale; with all three
                        // inactive nothing is deactivated and the tolerance loop below still runs.
                        if ( !scale.IsActive ) {
                            if ( copyScale.IsActive || currentScale.IsActive ) {
                                copyScale.Deactivate ();
                                // After a whole-scale deactivation the per-tolerance check is
                                // skipped for this scale.
                                continue;
                            }
                        }

                        // Identifiers come from the first tolerance group of every scale in the
                        // standard, not only the matched one; each that the target scale lacks in
                        // all its tolerance groups is deactivated on the matched scale.
                        foreach ( var identifier in copyCloudRunnerSettings.SelectMany ( s => s.ToleranceGroups.FirstOrDefault ()?.Properties.OfType<InheritancePropertyScaleTolerance> ().Select ( t => t.Identifier ) ?? new PropertyIdentifier[0] ) ) {
                            if ( !scale.ToleranceGroups.Any ( g => g.Children.OfType<InheritancePropertyScaleTolerance> ().Any ( t => t.Identifier == identifier ) ) ) {
                                copyScale.Deactivate ( identifier );
                            }
                        }
                    }
                }



                // Same scale rule as above, without the per-tolerance step: a scale inactive in
                // the target group is deactivated in the standard when the standard or the source
                // group has it active.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.HazeGardFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.HazeGardFamily ) ) {
                    var currentHazeGardSettings = groupFascade.HazeGardSettings.Children.OfType<HazeGardScaleSettings> ().ToList ();
                    var copyHazeGardSettings = standardFascade.HazeGardSettings.Children.OfType<HazeGardScaleSettings> ().ToList ();
                    foreach ( var scale in groupFascadeSource.HazeGardSettings.Children.OfType<HazeGardScaleSettings> () ) {
                        int? id = scale.PropertyCollection.Identifier.Id;
                        HazeGardScaleSettings copyScale = copyHazeGardSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                        HazeGardScaleSettings currentScale = currentHazeGardSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                        if ( !scale.IsActive ) {
                            if ( copyScale.IsActive || currentScale.IsActive ) {
                                copyScale.Deactivate ();
                            }
                        }
                    }
                }


                // Same scale-level rule for this family's scales, again without per-tolerance
                // deactivation.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.WaveScanFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.WaveScanFamily ) ) {
                    var currentWaveScanSettings = groupFascade.WaveScanSettings.Children.OfType<WaveScanScaleSettings> ().ToList ();
                    var copyWaveScanSettings = standardFascade.WaveScanSettings.Children.OfType<WaveScanScaleSettings> ().ToList ();
                    foreach ( var scale in groupFascadeSource.WaveScanSettings.Children.OfType<WaveScanScaleSettings> () ) {
                        int? id = scale.PropertyCollection.Identifier.Id;
                        WaveScanScaleSettings copyScale = copyWaveScanSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                        WaveScanScaleSettings currentScale = currentWaveScanSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                        if ( !scale.IsActive ) {
                            if ( copyScale.IsActive || currentScale.IsActive ) {
                                copyScale.Deactivate ();
                            }
                        }
                    }
                }



                // Uses WaveScanTSettings but the same WaveScanScaleSettings type as the previous
                // block, so both families share this scale logic.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.WaveScanTFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.WaveScanTFamily ) ) {
                    var currentWaveScanTSettings = groupFascade.WaveScanTSettings.Children.OfType<WaveScanScaleSettings> ().ToList ();
                    var copyWaveScanTSettings = standardFascade.WaveScanTSettings.Children.OfType<WaveScanScaleSettings> ().ToList ();
                    foreach ( var scale in groupFascadeSource.WaveScanTSettings.Children.OfType<WaveScanScaleSettings> () ) {
                        int? id = scale.PropertyCollection.Identifier.Id;
                        WaveScanScaleSettings copyScale = copyWaveScanTSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                        WaveScanScaleSettings currentScale = currentWaveScanTSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                        if ( !scale.IsActive ) {
                            if ( copyScale.IsActive || currentScale.IsActive ) {
                                copyScale.Deactivate ();
                            }
                        }
                    }
                }


                // Same scale-level rule for this family.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.MicroGlossFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.MicroGlossFamily ) ) {
                    var currentMicroGlossSettings = groupFascade.MicroGlossSettings.Children.OfType<MicroGlossScaleSettings> ().ToList ();
                    var copyMicroGlossSettings = standardFascade.MicroGlossSettings.Children.OfType<MicroGlossScaleSettings> ().ToList ();
                    foreach ( var scale in groupFascadeSource.MicroGlossSettings.Children.OfType<MicroGlossScaleSettings> () ) {
                        int? id = scale.PropertyCollection.Identifier.Id;
                        MicroGlossScaleSettings copyScale = copyMicroGlossSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                        MicroGlossScaleSettings currentScale = currentMicroGlossSettings.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                        if ( !scale.IsActive ) {
                            if ( copyScale.IsActive || currentScale.IsActive ) {
                                copyScale.Deactivate ();
                            }
                        }
                    }
                }

                // The last two families have both colour and gloss scales, so their handling lives
                // in separate helpers.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.SpectroGuideFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.SpectroGuideFamily ) ) {
                    // Arguments are passed so that inside the helper sourceGroupFascade is the
                    // source group and groupFascade the target group, the reverse of the local
                    // names here.
                    MakeStandardForGroupSpectroGuide ( groupFascade, standardFascade, groupFascadeSource );
                }
                
                
                // Same argument order as the previous helper call.
                if ( groupFascade.SupportsDeviceFamily ( DeviceFamily.SpectroProfilerFamily ) && groupFascadeSource.SupportsDeviceFamily ( DeviceFamily.SpectroProfilerFamily ) ) {
                    MakeStandardForGroupSpectroProfiler ( groupFascade, standardFascade, groupFascadeSource );
                }
            }
            finally {
                ModelGuard.IsStoped = false;
            }
        }

        /// <summary>
        /// Reconciles tolerance and scales for one family: the tolerance step follows the main
        /// method, without the sub-method check, then colour scales are handled with per-tolerance
        /// deactivation and gloss scales without it.
        /// </summary>
        private static void MakeStandardForGroupSpectroGuide ( StandardFascade sourceGroupFascade, StandardFascade standardFascade, 
                                                               StandardFascade groupFascade ) {
            // Different tolerance methods between source and target groups clear the standard's
            // tolerance settings and method for this family.
            if ( sourceGroupFascade.SpectroGuideSettings.ToleranceMethode.Value != groupFascade.SpectroGuideSettings.ToleranceMethode.Value ) {
                standardFascade.SpectroGuideSettings.ToleranceSettings.ClearCurrent ();
                standardFascade.SpectroGuideSettings.ToleranceMethode.ClearCurrent ();
            }
            else if ( groupFascade.SpectroGuideSettings.ToleranceSettings.SFactorsSettings != null &&
                 standardFascade.SpectroGuideSettings.ToleranceSettings.SFactorsSettings != null &&
                      sourceGroupFascade.SpectroGuideSettings.ToleranceSettings.SFactorsSettings != null ) {
                // current is the standard's S-factor settings and @new the source group's,
                // matching the main method.
                var current = standardFascade.SpectroGuideSettings.ToleranceSettings.SFactorsSettings;
                var @new = sourceGroupFascade.SpectroGuideSettings.ToleranceSettings.SFactorsSettings;
                // A standard whose S-factors are being edited, or which has none, keeps its
                // AutoCalcSFactors value.
                if ( !current.IsEdit && current.HasSFactors () ) {
                    current.AutoCalcSFactors.SetValue ( @new.AutoCalcSFactors.Value, null );
                }
            }

            // Lists are built from the source group and from the standard; the target group's
            // scales drive the loops below.
            var sourceGroupScales = sourceGroupFascade.SpectroGuideSettings.Children.OfType<SpectroGuideScaleSettings> ().ToList ();
            var sourceGroupGlossScales = sourceGroupFascade.SpectroGuideSettings.Children.OfType<SpectroGuideGlossScaleSettings> ().ToList ();
            var currentGroupScales = standardFascade.SpectroGuideSettings.Children.OfType<SpectroGuideScaleSettings> ().ToList ();
            var currentGroupGlossScales = standardFascade.SpectroGuideSettings.Children.OfType<SpectroGuideGlossScaleSettings> ().ToList ();
            // Colour scales: copyGroupScale is the standard's scale and sourceGroupScale the
            // source group's, matched by Id.
            foreach ( var scale in groupFascade.SpectroGuideSettings.Children.OfType<SpectroGuideScaleSettings> () ) {
                int? id = scale.PropertyCollection.Identifier.Id;
                SpectroGuideScaleSettings copyGroupScale = currentGroupScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                SpectroGuideScaleSettings sourceGroupScale = sourceGroupScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                // A scale inactive in the target group is deactivated in the standard if either
                // other side has it active, and the tolerance pass is then skipped.
                if ( !scale.IsActive ) {
                    if ( copyGroupScale.IsActive || sourceGroupScale.IsActive ) {
                        copyGroupScale.Deactivate ();
                        continue;
                    }
                }

                // Tolerance identifiers are collected from the first tolerance group of every
                // standard scale; those the target scale lacks are deactivated on the matched
                // scale.
                foreach ( var identifier in currentGroupScales.SelectMany ( s => s.ToleranceGroups.FirstOrDefault ()?.Properties.OfType<InheritancePropertyScaleTolerance> ().Select ( t => t.Identifier ) ?? new PropertyIdentifier[0] ) ) {
                    if ( !scale.ToleranceGroups.Any ( g => g.Children.OfType<InheritancePropertyScaleTolerance> ().Any ( t => t.Identifier == identifier ) ) ) {
                        copyGroupScale.Deactivate ( identifier );
                    }
                }
            }

            // Gloss scales get only the whole-scale deactivation rule.
            foreach ( var scale in groupFascade.SpectroGuideSettings.Children.OfType<SpectroGuideGlossScaleSettings> () ) {
                int? id = scale.PropertyCollection.Identifier.Id;
                SpectroGuideGlossScaleSettings copyGroupScale = currentGroupGlossScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                SpectroGuideGlossScaleSettings sourceGroupScale = sourceGroupGlossScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                if ( !scale.IsActive ) {
                    if ( copyGroupScale.IsActive || sourceGroupScale.IsActive ) {
                        copyGroupScale.Deactivate ();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the SpectroGuide helper, applied to Spectro2ProfilerSettings and its
        /// colour and gloss scale types.
        /// </summary>
        private static void MakeStandardForGroupSpectroProfiler ( StandardFascade sourceGroupFascade, StandardFascade standardFascade, 
                                                                  StandardFascade groupFascade ) {
            if ( sourceGroupFascade.Spectro2ProfilerSettings.ToleranceMethode.Value != groupFascade.Spectro2ProfilerSettings.ToleranceMethode.Value ) {
                standardFascade.Spectro2ProfilerSettings.ToleranceSettings.ClearCurrent ();
                standardFascade.Spectro2ProfilerSettings.ToleranceMethode.ClearCurrent ();
            }
            else if ( groupFascade.Spectro2ProfilerSettings.ToleranceSettings.SFactorsSettings != null &&
                 standardFascade.Spectro2ProfilerSettings.ToleranceSettings.SFactorsSettings != null &&
                      sourceGroupFascade.Spectro2ProfilerSettings.ToleranceSettings.SFactorsSettings != null ) {
                var current = standardFascade.Spectro2ProfilerSettings.ToleranceSettings.SFactorsSettings;
                var @new = sourceGroupFascade.Spectro2ProfilerSettings.ToleranceSettings.SFactorsSettings;
                if ( !current.IsEdit && current.HasSFactors () ) {
                    current.AutoCalcSFactors.SetValue ( @new.AutoCalcSFactors.Value, null );
                }
            }

            var sourceGroupScales = sourceGroupFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerScaleSettings> ().ToList ();
            var sourceGroupGlossScales = sourceGroupFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerGlossScaleSettings> ().ToList ();
            var currentGroupScales = standardFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerScaleSettings> ().ToList ();
            var currentGroupGlossScales = standardFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerGlossScaleSettings> ().ToList ();
            foreach ( var scale in groupFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerScaleSettings> () ) {
                int? id = scale.PropertyCollection.Identifier.Id;
                Spectro2ProfilerScaleSettings copyGroupScale = currentGroupScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                Spectro2ProfilerScaleSettings sourceGroupScale = sourceGroupScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                if ( !scale.IsActive ) {
                    if ( copyGroupScale.IsActive || sourceGroupScale.IsActive ) {
                        copyGroupScale.Deactivate ();
                        continue;
                    }
                }

                foreach ( var identifier in currentGroupScales.SelectMany ( s => s.ToleranceGroups.FirstOrDefault ()?.Properties.OfType<InheritancePropertyScaleTolerance> ().Select ( t => t.Identifier ) ?? new PropertyIdentifier[0] ) ) {
                    if ( !scale.ToleranceGroups.Any ( g => g.Children.OfType<InheritancePropertyScaleTolerance> ().Any ( t => t.Identifier == identifier ) ) ) {
                        copyGroupScale.Deactivate ( identifier );
                    }
                }
            }

            foreach ( var scale in groupFascade.Spectro2ProfilerSettings.Children.OfType<Spectro2ProfilerGlossScaleSettings> () ) {
                int? id = scale.PropertyCollection.Identifier.Id;
                Spectro2ProfilerGlossScaleSettings copyGroupScale = currentGroupGlossScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );
                Spectro2ProfilerGlossScaleSettings sourceGroupScale = sourceGroupGlossScales.FirstOrDefault ( s => s.PropertyCollection.Identifier.Id == id );

                if ( !scale.IsActive ) {
                    if ( copyGroupScale.IsActive || sourceGroupScale.IsActive ) {
                        copyGroupScale.Deactivate ();
                    }
                }
            }
        }


        /// <summary>
        /// Перемещает стандарт для указанной группы.
        /// В свойствах стандарта изменяются все свойства, перемещаемые в группу.
        /// </summary>
        /// <param name="standard">Параметры стандарта. После выполнения метода этот объект содержит только параметры перемещения</param>
        /// <param name="group">Параметры группы (если null то перемещение в Default группу)</param>
        /// <exception cref="ArgumentNullException">Если standard == null</exception>
        public static void MakeStandardToGroup ( Standard standard, Standard group, IEnumerable<DeviceFamily> families ) {
            // Null is rejected; a null group is valid and selects the default-group path.
            if ( standard == null ) {
                throw new ArgumentNullException ( $"{nameof ( standard )}" );
            }

            try {
                // Without a group the cursor holds only a copy of the standard; with one, the
                // group part comes first and the copy second, flagged true.
                StandardFascadeCursor cursor = @group == null
                                                         ? new StandardFascadeCursor ( new[] {
                                                                                                 new StandardFascadeCursorPart ( Copy ( standard ), true )
                                                                                             } )
                                                         : new StandardFascadeCursor ( new[] {
                                                                                                 new StandardFascadeCursorPart ( @group ),
                                                                                                 new StandardFascadeCursorPart ( Copy ( standard ), true )
                                                                                             } );

                var target = new StandardFascade ( StandardFascadeType.Standard, cursor, families );
                // The fascade reads from the copy taken above, so clearing the original here does
                // not lose the data it needs.
                standard.Items.Clear ();
                // GetGroup refills the caller's standard, which afterwards holds only what the
                // fascade returns for it.
                target.GetGroup ( standard );
            }
            finally {
                ModelGuard.IsStoped = false;
            }
        }

        public static string StandardAsString ( Standard standard ) {
            if ( standard == null ) {
                throw new ArgumentNullException ( $"{nameof ( standard )}" );
            }
            // Uses the default writer with fixed options, so the output matches what
            // StandardFromString parses with the default parser.
            var resultDocument = XmlElementWriters.Default.ToXmlDocument ( standard,XmlOption.Invalid, FormatOption.None, false );
            // DisableFormatting emits the XML without indentation or added whitespace, as one
            // compact string.
            return resultDocument.ToString ( SaveOptions.DisableFormatting );
        }

        public static Standard StandardFromString ( string content ) {
            // Only null gives null; an empty or malformed string makes XDocument.Parse throw.
            if ( content == null ) {
                return null;
            }
            var document = XDocument.Parse ( content );
            // The cast throws InvalidCastException if the parsed root is not a Standard.
            return ( Standard ) XmlElementParsers.Default.Load ( document );
        }

        public static string ValueInfoAsString ( Standard standard ) {
            if ( standard == null ) {
                throw new ArgumentNullException ( $"{nameof ( standard )}" );
            }
            // A standard without value settings yields null rather than an empty document.
            if ( standard.ValueSettings == null )
                return null;
            // Serializes only ValueSettings, using the CompleteInfos registry rather than the
            // default writer.
            var resultDocument = new XmlElementWriter ( SerializerRegistries.CompleteInfos ).ToXmlDocument ( standard.ValueSettings, XmlOption.Invalid, FormatOption.None, false );
            return resultDocument.ToString ( SaveOptions.DisableFormatting );

        }

        public static ValueSettings ValueInfoFromString ( string content ) {
            // Unlike StandardFromString, both null and empty input return null here.
            if ( String.IsNullOrEmpty ( content ) ) {
                return null;
            }
            var document = XDocument.Parse ( content );
            return ( ValueSettings ) XmlElementParsers.Default.Load ( document );
        }

        public static StandardGroup ToGroup ( Standard group, IEnumerable<Standard> groupStandards ) {
            // Guid and ChangeGuid are copied from the group, and the nested initializer stores the
            // group standard in the existing GroupData object.
            var result = new StandardGroup {
                ChangeGuid = group.ChangeGuid,
                GroupData = { Standard = group },
                Guid = group.Guid
            };
            // Member standards are added after construction; Timestamp and Name are then taken
            // from the group standard.
            result.StandardData.AddStandards ( groupStandards );
            result.Timestamp = group.Timestamp;
            result.Name = group.Name;
            return result;
        }

        /// <summary>
        /// Метод ищет измерение для масштабного прибора с указанным Номером и Серийным номером.<br/>
        /// Возвращает ровно одно значение либо null, если такого значения не существует.
        /// </summary>
        /// <param name="standard">Стандарт</param>
        /// <param name="deviceCatalogNumber">Номер прибора</param>
        /// <param name="serialNumber">Серийный номер прибора</param>
        /// <returns>Найденное измерение либо null</returns>
        public static MeasureValue GetSpectrumForDevice ( Standard standard, int deviceCatalogNumber, string serialNumber ) {
            // Every rejection path returns null rather than throwing.
            if ( standard == null )
                return null;
            var settings = standard.ValueSettings;
            // Only a value-settings object with exactly one group is searched; zero or several
            // groups give null.
            if ( settings == null || settings.Groups.Count () != 1 )
                return null;

            // Materialized once because it is scanned again for the serial-number fallback.
            var values = settings.DefaultGroup.MeasureValues.ToList ();

            // The catalog number must map to a known device group.
            var group = DeviceGroup.FromCatalogNumber ( deviceCatalogNumber );
            if ( group == null )
                return null;

            // Only catalog numbers whose group passes one of these two DeviceGroup checks are
            // handled; any other group returns null.
            var isLorvenexMac = DeviceGroup.IsBYKmac ( group );
            var isLorvenexMacI = DeviceGroup.IsBYKmacI ( group );

            if ( !isLorvenexMac && !isLorvenexMacI )
                return null;

            // IsMaster is compared with true, so null counts as not master.
            var masterValues = values.Where ( s => s.IsMaster == true ).ToList ();

            var masterCount = masterValues.Count ();
            var differentDeviceMasterCount = masterValues.Where ( m => m.GetDeviceGroup () != group ).ToList ().Count ();

            // The first master flagged as trafo source, if any, becomes the conversion source
            // below.
            var trafo = masterValues.FirstOrDefault ( m => m.IsTrafoSource == true );

            var exactTrafo = trafo != null;

            // Prefers a master measured on the same device group as the requested catalog number.
            var measureValue = masterValues.FirstOrDefault ( m => m.GetDeviceGroup () == group );

            if ( measureValue == null ) {
                // Fallback: any value, master or not, whose serial number matches through
                // Device.IsSameSerialNumber.
                measureValue = values.FirstOrDefault ( s => Device.IsSameSerialNumber ( s.SerialNumber, serialNumber ) );
            }

            // Null IsTrafoSource counts as not trafo, as with IsMaster above.
            var isTrafo = measureValue != null && measureValue.IsTrafoSource == true;
            if ( masterCount == 1 ) {
                masterValues.First ();
            }
            // With at most one master and a match, this block is skipped and the match is returned
            // unchanged, even when a trafo source exists.
            if ( masterCount > 1 || measureValue == null ) {
                // Example: 2 masters, a match found, and no trafo source or the match is itself
                // the trafo source: the match is returned as is.
                if ( masterCount > 1 && measureValue != null && ( !exactTrafo || isTrafo ) ) {
                    return measureValue;
                }
                // Reached with a match only when there are at least two masters, so conversion to
                // the trafo source applies only then; e.g. 3 masters, the trafo on another device,
                // the match not trafo gives ToTrafo(trafo, match).
                if ( masterCount >= 1 && exactTrafo && !isTrafo && measureValue != null ) {
                    return MeasureValueOperations.ToTrafo ( trafo, measureValue, false, false );
                }
                // No match from either master group or serial number: nothing to return.
                if ( measureValue == null ) {
                    return null;
                }
            }
            // Covers exactly one master, or no masters with a serial-number match.
            return measureValue;
        }
    }
}
