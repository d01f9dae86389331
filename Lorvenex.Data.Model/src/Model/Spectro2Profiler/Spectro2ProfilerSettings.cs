/*
 * Holds the inheritable settings of a spectro/profiler standard and the child settings for its
 * color, appearance and gloss scales. The constructor registers every property with AddProp and
 * every child with Add, in that order. It then builds a delta-E tolerance child for the current
 * tolerance method and hooks SyncTolerances to the ToleranceChanged event of each scale child.
 * When one tolerance group of a scale changes, its limits are copied to the other groups of the
 * same scale, with the syncing flag blocking re-entry. A tolerance method change runs in two
 * steps: OnToleranceMethodeChanging detaches the old delta-E child, and OnToleranceMethodeChanged
 * builds the new one through SetToleranceMethode.
 */
using Lorvenex.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
	public class Spectro2ProfilerSettings : ToleranceSettingsFascade, ISolidColorSettings
	{
		/// <summary>
		/// Backing field for ToleranceSettings. It holds null between OnToleranceMethodeChanging
		/// and a successful SetToleranceMethode. It stays null when the tolerance method matches
		/// none of the known methods.
		/// </summary>
		private Spectro2ProfilerDeltaEColorSettings toleranceSettings;

		/// <summary>
		/// True only while SyncTolerances is copying limits. If writing a partner's tolerance
		/// raises ToleranceChanged again, the handler returns at once instead of copying back and
		/// forth.
		/// </summary>
		private bool syncing;

		/// <summary>
		/// Root facade kept for later use. The MasterImageSource child is built from it, and
		/// SetAppearanceMasterImageSource reads Cursor.CurrentStandard through it.
		/// </summary>
		private readonly StandardFascade standardFascade;

		public Spectro2ProfilerMasterImageSource MasterImageSource
		{
			get;
		}

		public InheritancePropertyFloat HillSizeThreshold
		{
			get;
		}

		public InheritancePropertyFloat ReflectivityContrastThreshold
		{
			get;
		}

		public InheritancePropertyFloat PlateauOffset
		{
			get;
		}

		public InheritancePropertyFloat FilterOffset
		{
			get;
		}

		public InheritancePropertyEnum IllObs1
		{
			get;
		}

		public InheritancePropertyEnum IllObs2
		{
			get;
		}

		public InheritancePropertyEnum IllObs3
		{
			get;
		}

		public InheritancePropertyBool IllObs1PassFail
		{
			get;
		}

		public InheritancePropertyBool IllObs2PassFail
		{
			get;
		}

		public InheritancePropertyBool IllObs3PassFail
		{
			get;
		}

		public InheritancePropertyBool UvCutOnly
		{
			get;
		}

		public InheritancePropertyBool FluoroLimitControl
		{
			get;
		}

		public InheritancePropertyBool FluoroLimitPassFail
		{
			get;
		}

		public InheritancePropertyFloat FluoroLimit
		{
			get;
		}

		/// <summary>
		/// Fixed at true for this settings type; no property backs it.
		/// </summary>
		public bool Is45To0Standard
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Explicit interface member that always returns false. Callers going through
		/// ISolidColorSettings therefore never see the feature as enabled. Direct callers get the
		/// inheritable DeWithoutFluoroLimitEnabled property declared below instead.
		/// </summary>
		bool ISolidColorSettings.DeWithoutFluoroLimitEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Always null: this settings type offers no such selection.
		/// </summary>
		public UserTypeValue SpinSpexSelection
		{
			get
			{
				return null;
			}
		}

		public InheritancePropertyBool DeWithoutFluoroLimitEnabled
		{
			get;
		}

		public InheritancePropertyFloat DeWithoutFluoroLimit
		{
			get;
		}

		public InheritancePropertyBool DeWithoutFluoroLimitPassFail
		{
			get;
		}

		public InheritancePropertyEnum DeviceStatisticsDisplay
		{
			get;
		}

		public InheritancePropertyEnum StatisticDisplay1
		{
			get;
		}

		public InheritancePropertyEnum StatisticDisplay2
		{
			get;
		}

		public InheritancePropertyEnum StatisticDisplay3
		{
			get;
		}

		public Spectro2ProfilerScaleWie31373Settings WIE313_73
		{
			get;
		}

		public Spectro2ProfilerScaleWicieE313Settings WICIE_E313
		{
			get;
		}

		public Spectro2ProfilerScaleYie31373Settings YIE313_73
		{
			get;
		}

		public Spectro2ProfilerScaleWiBergerSettings WIBerger
		{
			get;
		}

		public Spectro2ProfilerScaleYiciee313Settings YICIEE313
		{
			get;
		}

		public Spectro2ProfilerScaleYid1925Settings YID1925
		{
			get;
		}

		public Spectro2ProfilerScaleGsSettings Gs
		{
			get;
		}

		public Spectro2ProfilerScaleSsrSettings Ssr
		{
			get;
		}

		public Spectro2ProfilerScaleMySettings My
		{
			get;
		}

		public Spectro2ProfilerScaleMcSettings Mc
		{
			get;
		}

		public Spectro2ProfilerScaleDmSettings DM
		{
			get;
		}

		public Spectro2ProfilerScaleMiIllObsSettings MIIllObs
		{
			get;
		}

		public Spectro2ProfilerScaleOpacitySettings Opacity
		{
			get;
		}

		public Spectro2ProfilerScaleApptsSettings APPTS
		{
			get;
		}

		public Spectro2ProfilerScaleTsMaxSettings TSMax
		{
			get;
		}

		public Spectro2ProfilerScaleTsSettings TS
		{
			get;
		}

		public Spectro2ProfilerScaleGloss60Settings Gloss
		{
			get;
		}

		/// <summary>
		/// Assigned only when the constructor gets supportsValueSettings = true; otherwise it stays
		/// null. The explicit interface member below passes that null on unchanged.
		/// </summary>
		public Spectro2ProfilerValueSettingsFascade ValueSettings
		{
			get;
			set;
		}

		IValueSettingsFascade ISolidColorSettings.ValueSettings
		{
			get
			{
				return this.ValueSettings;
			}
		}

		public InheritancePropertyBool Save2d3dImages
		{
			get;
		}

		public InheritancePropertyBool SMC
		{
			get;
		}

		public InheritancePropertyBool IsReflectivityEnabled
		{
			get;
		}

		public InheritancePropertyBool IsTopographyEnabled
		{
			get;
		}

		public InheritancePropertyBool IsOvermeasureAllowed
		{
			get;
		}

		public InheritancePropertyBool ViewWeighted
		{
			get;
		}

		public InheritancePropertyInt32 CountMeasureStandard
		{
			get;
		}

		public InheritancePropertyInt32 CountMeasure
		{
			get;
		}

		/// <summary>
		/// The setter is private because only OnToleranceMethodeChanged replaces the value, and it
		/// sets it to null when the chosen method is unknown. Code reading this property must allow
		/// for null, as MakeStandardForGroup does.
		/// </summary>
		public InheritancePropertyEnum ToleranceMethode
		{
			get;
			private set;
		}

		public InheritancePropertyEnum AppearanceMethod
		{
			get;
			private set;
		}

		/// <summary>
		/// The setter first passes the old and new child to ChangeChild, then stores the new one,
		/// then raises the change notification. Null is accepted, which is how
		/// OnToleranceMethodeChanging detaches the current child.
		/// </summary>
		public Spectro2ProfilerDeltaEColorSettings ToleranceSettings
		{
			get
			{
				return this.toleranceSettings;
			}
			set
			{
				this.ChangeChild(this.toleranceSettings, value);
				this.toleranceSettings = value;
				base.RaisePropertyChanged<Spectro2ProfilerDeltaEColorSettings>(() => this.ToleranceSettings);
			}
		}

		ISolidColorDeltaEColorSettings ISolidColorSettings.ToleranceSettings
		{
			get
			{
				return this.ToleranceSettings;
			}
		}

		/// <summary>
		/// Each read builds a new list of the gloss scale children that pass IsAvailable, meaning
		/// they are inactive or still have an unset tolerance. Bindings only refresh when
		/// RefreshScaleSettingCollections raises the matching notification.
		/// </summary>
		public IEnumerable<ToleranceScaleSettingsFascade> AvailableGlossScaleSettings
		{
			get
			{
				return (from item in this.Children.OfType<Spectro2ProfilerGlossScaleSettings>()
				where this.IsAvailable(item)
				select item).ToList<Spectro2ProfilerGlossScaleSettings>();
			}
		}

		/// <summary>
		/// A materialized copy of the appearance scales filtered out of the base scale list; a new
		/// list is built on every read.
		/// </summary>
		public IEnumerable<ToleranceScaleSettingsFascade> AppearanceScaleSettings
		{
			get
			{
				return this.GetAppearanceScaleSettings().ToList<ToleranceScaleSettingsFascade>();
			}
		}

		/// <summary>
		/// Appearance scale children that are inactive or still miss a tolerance value, copied into
		/// a new list on every read.
		/// </summary>
		public IEnumerable<ToleranceScaleSettingsFascade> AvailableAppearanceScaleSettings
		{
			get
			{
				return this.GetAvailableAppearanceScaleSettings().ToList<ToleranceScaleSettingsFascade>();
			}
		}

		/// <summary>
		/// The order of steps matters. ToleranceMethode must be registered before
		/// SetToleranceMethode reads its Value. All children must be added before the final loops,
		/// because those loops subscribe only to the children present in Children at that moment.
		/// makeDefault is false here, so construction does not call MakeDefault on the tolerance
		/// child; a later user change does.
		/// </summary>
		public Spectro2ProfilerSettings(StandardFascade root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool withTolerances, bool supportsValueSettings = false) : base(root, parent, propertyCollection, withTolerances)
		{
			this.standardFascade = root;
			if (supportsValueSettings)
			{
				// ValueSettings exists only for this flag; without it the property remains null
				// for the object's lifetime.
				this.ValueSettings = this.Add<Spectro2ProfilerValueSettingsFascade>(new Spectro2ProfilerValueSettingsFascade(root, propertyCollection, this));
			}
			// The tolerance method defaults to dEStar. The call below maps whatever value the
			// property currently holds to a delta-E child.
			this.ToleranceMethode = this.AddProp<InheritancePropertySpectro2ProfilerToleranceMethode>(new InheritancePropertySpectro2ProfilerToleranceMethode(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardToleranceMethode), SpectroGuideToleranceMethodeEnum.dEStar));
			this.SetToleranceMethode(this.ToleranceMethode.Value, false);
			this.Save2d3dImages = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerSave2D3DImages), false));
			this.ViewWeighted = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_ViewWeighted), false));
			this.UvCutOnly = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_UvCutOnly), false));
			this.SMC = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));
			this.IsOvermeasureAllowed = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardIsOvermeasureAllowed), true));
			this.IsReflectivityEnabled = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerIsReflectivityEnabled), true));
			this.IsTopographyEnabled = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerIsTopographyEnabled), true));
			// Each float property takes a default followed by two optional nullable limits.
			// FilterOffset uses 10 with 1 and 100, PlateauOffset uses 1 with 0 and 1, and the two
			// thresholds use 0 with -1 and 1.
			this.FilterOffset = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerFilterOffset), 10f, new float?(1f), new float?(100f)));
			this.PlateauOffset = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerPlateauOffset), 1f, new float?(0f), new float?(1f)));
			this.ReflectivityContrastThreshold = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerReflectivityContrastThreshold), 0f, new float?(-1f), new float?(1f)));
			this.HillSizeThreshold = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerHillSizeThreshold), 0f, new float?(-1f), new float?(1f)));
			// Measurement counts default to 5 for the standard and 3 otherwise, each with the
			// optional limits 1 and 20.
			this.CountMeasureStandard = this.AddProp<InheritancePropertyInt32>(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure_std), 5, new int?(1), new int?(20)));
			this.CountMeasure = this.AddProp<InheritancePropertyInt32>(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3, new int?(1), new int?(20)));
			this.FluoroLimitControl = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitControl), true));
			this.FluoroLimitPassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitPassFail), false));
			// FluoroLimit (33) and DeWithoutFluoroLimit (200) are created without the optional
			// limit arguments.
			this.FluoroLimit = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimit), 33f));
			this.DeWithoutFluoroLimitEnabled = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimitEnabled), false));
			this.DeWithoutFluoroLimitPassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimitPassFail), false));
			this.DeWithoutFluoroLimit = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimit), 200f));
			this.AppearanceMethod = this.AddProp<InheritancePropertySpectro2ProfilerAppearanceMethod>(new InheritancePropertySpectro2ProfilerAppearanceMethod(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSpectro2ProfilerAppearanceMethod), AppearanceMethodEnum.LeatherLike));
			this.DeviceStatisticsDisplay = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSolidColorDeviceStatisticDisplay), DeviceStatisticDisplayEnum.Instance, DeviceStatisticDisplayEnum.Delta));
			this.StatisticDisplay1 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
			this.StatisticDisplay2 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay2), StatisticEnum.Instance, StatisticEnum.Off));
			this.StatisticDisplay3 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay3), StatisticEnum.Instance, StatisticEnum.Off));
			// Only slot 1 defaults to an actual illuminant/observer (D65_10), with pass/fail on.
			// Slots 2 and 3 default to Off, which IsIllObsActive and GetAllIllObs treat as unused.
			this.IllObs1 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs1), IllObsEnum.Instance, IllObsEnum.D65_10));
			this.IllObs2 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs2), IllObsEnum.Instance, IllObsEnum.Off));
			this.IllObs3 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs3), IllObsEnum.Instance, IllObsEnum.Off));
			this.IllObs1PassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_IllObs1PassFail), true));
			this.IllObs2PassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_IllObs2PassFail), false));
			this.IllObs3PassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_IllObs3PassFail), false));
			this.MasterImageSource = this.Add<Spectro2ProfilerMasterImageSource>(new Spectro2ProfilerMasterImageSource(this.standardFascade, this, propertyCollection));
			// Each scale child is registered with Add so that it appears in Children. The
			// type-filtered queries in AvailableGlossScaleSettings, GetAvailableScaleSettings and
			// GetAvailableAppearanceScaleSettings, and the subscription loops below, find scales
			// only through Children.
			this.WIE313_73 = this.Add<Spectro2ProfilerScaleWie31373Settings>(new Spectro2ProfilerScaleWie31373Settings(this));
			this.WICIE_E313 = this.Add<Spectro2ProfilerScaleWicieE313Settings>(new Spectro2ProfilerScaleWicieE313Settings(this));
			this.YIE313_73 = this.Add<Spectro2ProfilerScaleYie31373Settings>(new Spectro2ProfilerScaleYie31373Settings(this));
			this.WIBerger = this.Add<Spectro2ProfilerScaleWiBergerSettings>(new Spectro2ProfilerScaleWiBergerSettings(this));
			this.YICIEE313 = this.Add<Spectro2ProfilerScaleYiciee313Settings>(new Spectro2ProfilerScaleYiciee313Settings(this));
			this.YID1925 = this.Add<Spectro2ProfilerScaleYid1925Settings>(new Spectro2ProfilerScaleYid1925Settings(this));
			this.Gs = this.Add<Spectro2ProfilerScaleGsSettings>(new Spectro2ProfilerScaleGsSettings(this));
			this.Ssr = this.Add<Spectro2ProfilerScaleSsrSettings>(new Spectro2ProfilerScaleSsrSettings(this));
			this.My = this.Add<Spectro2ProfilerScaleMySettings>(new Spectro2ProfilerScaleMySettings(this));
			this.Mc = this.Add<Spectro2ProfilerScaleMcSettings>(new Spectro2ProfilerScaleMcSettings(this));
			this.DM = this.Add<Spectro2ProfilerScaleDmSettings>(new Spectro2ProfilerScaleDmSettings(this));
			this.MIIllObs = this.Add<Spectro2ProfilerScaleMiIllObsSettings>(new Spectro2ProfilerScaleMiIllObsSettings(this));
			this.Opacity = this.Add<Spectro2ProfilerScaleOpacitySettings>(new Spectro2ProfilerScaleOpacitySettings(this));
			this.APPTS = this.Add<Spectro2ProfilerScaleApptsSettings>(new Spectro2ProfilerScaleApptsSettings(this));
			this.TSMax = this.Add<Spectro2ProfilerScaleTsMaxSettings>(new Spectro2ProfilerScaleTsMaxSettings(this));
			this.TS = this.Add<Spectro2ProfilerScaleTsSettings>(new Spectro2ProfilerScaleTsSettings(this));
			this.Gloss = this.Add<Spectro2ProfilerScaleGloss60Settings>(new Spectro2ProfilerScaleGloss60Settings(this));
			// The appearance scale children are not stored in properties. They are reachable only
			// through Children and the appearance queries.
			this.Add<Spectro2ProfilerAppearanceNumberOfCellsSettings>(new Spectro2ProfilerAppearanceNumberOfCellsSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanCellSizeSettings>(new Spectro2ProfilerAppearanceMeanCellSizeSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanCellAmplitudeSettings>(new Spectro2ProfilerAppearanceMeanCellAmplitudeSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanReflectivitySettings>(new Spectro2ProfilerAppearanceMeanReflectivitySettings(this));
			this.Add<Spectro2ProfilerAppearanceReflectivityContrastSettings>(new Spectro2ProfilerAppearanceReflectivityContrastSettings(this));
			this.Add<Spectro2ProfilerAppearanceReflectivityHillsSettings>(new Spectro2ProfilerAppearanceReflectivityHillsSettings(this));
			this.Add<Spectro2ProfilerAppearanceReflectivityValleysSettings>(new Spectro2ProfilerAppearanceReflectivityValleysSettings(this));
			this.Add<Spectro2ProfilerAppearanceMicroReflectivityContrastSettings>(new Spectro2ProfilerAppearanceMicroReflectivityContrastSettings(this));
			this.Add<Spectro2ProfilerAppearanceIndicatrixContrastSettings>(new Spectro2ProfilerAppearanceIndicatrixContrastSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanHillSizeSettings>(new Spectro2ProfilerAppearanceMeanHillSizeSettings(this));
			this.Add<Spectro2ProfilerAppearanceFillFactorSettings>(new Spectro2ProfilerAppearanceFillFactorSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanPeakDistanceSettings>(new Spectro2ProfilerAppearanceMeanPeakDistanceSettings(this));
			this.Add<Spectro2ProfilerAppearanceMeanLocalAmplitudeSettings>(new Spectro2ProfilerAppearanceMeanLocalAmplitudeSettings(this));
			this.Add<Spectro2ProfilerAppearanceSmallestCellSizeSettings>(new Spectro2ProfilerAppearanceSmallestCellSizeSettings(this));
			this.Add<Spectro2ProfilerAppearanceLargestCellSizeSettings>(new Spectro2ProfilerAppearanceLargestCellSizeSettings(this));
			this.Add<Spectro2ProfilerAppearanceCellSizeDispersionSettings>(new Spectro2ProfilerAppearanceCellSizeDispersionSettings(this));
			// Every color, appearance and gloss scale child is wired to the same handler.
			// SyncTolerances then tells them apart by the runtime type of the sender.
			foreach (Spectro2ProfilerScaleSettings child in this.Children.OfType<Spectro2ProfilerScaleSettings>())
			{
				child.ToleranceChanged += this.SyncTolerances;
			}
			foreach (Spectro2ProfilerAppearanceScaleSettings child2 in this.Children.OfType<Spectro2ProfilerAppearanceScaleSettings>())
			{
				child2.ToleranceChanged += this.SyncTolerances;
			}
			foreach (Spectro2ProfilerGlossScaleSettings child3 in this.Children.OfType<Spectro2ProfilerGlossScaleSettings>())
			{
				child3.ToleranceChanged += this.SyncTolerances;
			}
		}

		/// <summary>
		/// Maps the one-based slot number to its property. Any other number, for example 0 or 4,
		/// throws ArgumentOutOfRangeException, so IsIllObsActive throws for the same inputs.
		/// </summary>
		public InheritancePropertyEnum GetIllObs(int illObsId)
		{
			switch (illObsId)
			{
			case 1:
				return this.IllObs1;
			case 2:
				return this.IllObs2;
			case 3:
				return this.IllObs3;
			default:
				throw new ArgumentOutOfRangeException("illObsId");
			}
		}

        public DeviceFamily DeviceFamily
		{
			get
			{
                return DeviceFamily.SpectroProfilerFamily;
			}
		}

		/// <summary>
		/// A slot counts as active only if its property has a value, that value is non-null, and it
		/// is not Off. With the defaults, slot 1 (D65_10) gives true and slot 2 (Off) gives false.
		/// </summary>
		public bool IsIllObsActive(int illObsId)
		{
			return this.GetIllObs(illObsId).HasValue && this.GetIllObs(illObsId).Value != null && this.GetIllObs(illObsId).Value != IllObsEnum.Off;
		}

		/// <summary>
		/// The slots are checked in order 1, 2, 3 and the first equal slot wins, so a value held by
		/// two slots returns the lower number. With the defaults, passing IllObsEnum.Off returns 2,
		/// because slot 1 holds D65_10 and slot 2 holds Off. Null is returned when no slot matches.
		/// </summary>
		public int? GetIllObsIndex(UserTypeValue illObs)
		{
			if (this.IllObs1.Value == illObs)
			{
				return new int?(1);
			}
			if (this.IllObs2?.Value == illObs)
			{
				return new int?(2);
			}
			if (this.IllObs3?.Value == illObs)
			{
				return new int?(3);
			}
			return null;
		}

		/// <summary>
		/// A lazy iterator, so slot values are read when the caller enumerates, not when the method
		/// is called. Slot 1 is always yielded, even if it is Off or null. Slots 2 and 3 are
		/// yielded only when set and not Off, so the defaults yield just D65_10.
		/// </summary>
		public IEnumerable<UserTypeValue> GetAllIllObs()
		{
			yield return this.IllObs1.Value;
			if (this.IllObs2 != null && this.IllObs2.Value != null && this.IllObs2.Value != IllObsEnum.Off)
			{
				yield return this.IllObs2.Value;
			}
			if (this.IllObs3 != null && this.IllObs3.Value != null && this.IllObs3.Value != IllObsEnum.Off)
			{
				yield return this.IllObs3.Value;
			}
			yield break;
		}

		/// <summary>
		/// Follows the same pattern as GetAllIllObs: display 1 is always yielded, and displays 2
		/// and 3 only when set and not Off. With the defaults the sequence holds only Average.
		/// </summary>
		public IEnumerable<UserTypeValue> GetAllStatisticDisplays()
		{
			yield return this.StatisticDisplay1.Value;
			if (this.StatisticDisplay2 != null && this.StatisticDisplay2.Value != null && this.StatisticDisplay2.Value != StatisticEnum.Off)
			{
				yield return this.StatisticDisplay2.Value;
			}
			if (this.StatisticDisplay3 != null && this.StatisticDisplay3.Value != null && this.StatisticDisplay3.Value != StatisticEnum.Off)
			{
				yield return this.StatisticDisplay3.Value;
			}
			yield break;
		}

		/// <summary>
		/// Without tolerances the base result is used unchanged. With tolerances, only color scale
		/// children that are inactive or still have an unset tolerance are listed, copied into a
		/// new list.
		/// </summary>
		protected override IEnumerable<ToleranceScaleSettingsFascade> GetAvailableScaleSettings()
		{
			if (!base.WithTolerances)
			{
				return base.GetAvailableScaleSettings();
			}
			return (from item in this.Children.OfType<Spectro2ProfilerScaleSettings>()
			where this.IsAvailable(item)
			select item).ToList<Spectro2ProfilerScaleSettings>();
		}

		public IEnumerable<ToleranceScaleSettingsFascade> GetAvailableAppearanceScaleSettings()
		{
			return (from item in this.Children.OfType<Spectro2ProfilerAppearanceScaleSettings>()
			where this.IsAvailable(item)
			select item).ToList<Spectro2ProfilerAppearanceScaleSettings>();
		}

		/// <summary>
		/// The master image source's current values are cleared first. The current collection for
		/// the cursor's standard is then fetched (true is passed as the first argument) and cast to
		/// MeasureValue, so a collection of another type throws InvalidCastException. Only the
		/// Guid, serial number, catalog number and timestamp are copied from value, which must be
		/// non-null.
		/// </summary>
		public void SetAppearanceMasterImageSource(MeasureValue value)
		{
			this.MasterImageSource.PropertyCollection.ClearCurrent();
			MeasureValue measureValue = (MeasureValue)this.MasterImageSource.PropertyCollection.GetCurrentCollection(true, this.standardFascade.Cursor.CurrentStandard);
			measureValue.Guid = value.Guid;
			measureValue.SerialNumber = value.SerialNumber;
			measureValue.CatalogNumber = value.CatalogNumber;
			measureValue.TimestampWithOffset = value.TimestampWithOffset;
			this.RaisePropertyChanged("MasterImageSource");
		}

		/// <summary>
		/// Narrows the base scale list to color scales. The appearance and gloss scales are split
		/// off by the two methods that follow, so each scale appears in exactly one of the three
		/// lists.
		/// </summary>
		protected override IEnumerable<ToleranceScaleSettingsFascade> GetScaleSettings()
		{
			return from s in base.GetScaleSettings()
			where s is Spectro2ProfilerScaleSettings
			select s;
		}

		/// <summary>
		/// A lazy filter over the base scale list that keeps only the appearance scales.
		/// AppearanceScaleSettings materializes it on each read.
		/// </summary>
		protected IEnumerable<ToleranceScaleSettingsFascade> GetAppearanceScaleSettings()
		{
			return from s in base.GetScaleSettings()
			where s is Spectro2ProfilerAppearanceScaleSettings
			select s;
		}

		/// <summary>
		/// Explicit interface form that exposes the gloss scales as IToleranceGroupedScaleSettings.
		/// Scales that do not implement that interface are dropped by OfType.
		/// </summary>
		IEnumerable<IToleranceGroupedScaleSettings> ISolidColorSettings.GetGlossScaleSettings()
		{
			return this.GetGlossScaleSettings().OfType<IToleranceGroupedScaleSettings>();
		}

		/// <summary>
		/// Returns the Gloss child created in the constructor, which serves as the absolute gloss
		/// setting.
		/// </summary>
		public IToleranceGroupedScaleSettingsWithPassFailFlag GetGlossAbsoluteSetting()
		{
			return this.Gloss;
		}

		public IEnumerable<ToleranceScaleSettingsFascade> GetGlossScaleSettings()
		{
			return from s in base.GetScaleSettings()
			where s is Spectro2ProfilerGlossScaleSettings
			select s;
		}

		/// <summary>
		/// A scale counts as available when it is inactive, or when at least one tolerance property
		/// in its group children still has no value. An active scale whose tolerances are all set
		/// is excluded. So is an active scale with no group children, because Any over an empty
		/// sequence is false.
		/// </summary>
		private bool IsAvailable(Spectro2ProfilerScaleSettings item)
		{
			return !item.IsActive || item.Children.OfType<Spectro2ProfilerScaleGroupSettings>()
				.SelectMany((Spectro2ProfilerScaleGroupSettings i) => i.Properties.OfType<InheritancePropertyScaleTolerance>())
				.Any((InheritancePropertyScaleTolerance t) => !t.HasValue);
		}

		/// <summary>
		/// Applies the same rule as the color variant, but looks through the appearance group
		/// children for the tolerance properties.
		/// </summary>
		private bool IsAvailable(Spectro2ProfilerAppearanceScaleSettings item)
		{
			return !item.IsActive || item.Children.OfType<Spectro2ProfilerAppearanceScaleGroupSettings>()
				.SelectMany((Spectro2ProfilerAppearanceScaleGroupSettings i) => i.Properties.OfType<InheritancePropertyScaleTolerance>())
				.Any((InheritancePropertyScaleTolerance t) => !t.HasValue);
		}

		/// <summary>
		/// Looks through children of type Spectro2ProfilerScaleGroupSettings. An active gloss scale
		/// without such children therefore reports false.
		/// </summary>
		private bool IsAvailable(Spectro2ProfilerGlossScaleSettings item)
		{
			return !item.IsActive || item.Children.OfType<Spectro2ProfilerScaleGroupSettings>()
				.SelectMany((Spectro2ProfilerScaleGroupSettings i) => i.Properties.OfType<InheritancePropertyScaleTolerance>())
				.Any((InheritancePropertyScaleTolerance t) => !t.HasValue);
		}

		/// <summary>
		/// The first half of a method change. The old child is detached through the
		/// ToleranceSettings setter before its descendants' current values are cleared, so nothing
		/// still references it while it is emptied. A null current child is skipped.
		/// </summary>
		public void OnToleranceMethodeChanging(UserTypeValue value)
		{
			Spectro2ProfilerDeltaEColorSettings settings = this.ToleranceSettings;
			this.ToleranceSettings = null;
			if (settings != null)
			{
				settings.ClearDescendantsWithCurrent();
			}
		}

		/// <summary>
		/// The second half of a method change. For a known method, SetToleranceMethode creates the
		/// new child, calls MakeDefault on it and assigns it. For null or an unknown id, the
		/// property's descendants are cleared and ToleranceMethode becomes null, and
		/// ToleranceSettings stays whatever the changing step left, normally null.
		/// </summary>
		public void OnToleranceMethodeChanged(UserTypeValue value)
		{
			if (!this.SetToleranceMethode(value, true))
			{
				InheritancePropertyEnum toleranceMethode = this.ToleranceMethode;
				if (toleranceMethode != null)
				{
					toleranceMethode.ClearDescendantsWithCurrent(this);
				}
				this.ToleranceMethode = null;
			}
		}

		/// <summary>
		/// Clears the current values of the method, count, SMC, illuminant/observer, pass/fail,
		/// view-weighted and statistic-display properties before letting the base class run. The
		/// first five are null-checked because ToleranceMethode can be null after an unknown method
		/// change. The remaining ones are dereferenced directly.
		/// </summary>
		internal override void MakeStandardForGroup()
		{
			InheritancePropertyEnum toleranceMethode = this.ToleranceMethode;
			if (toleranceMethode != null)
			{
				toleranceMethode.ClearCurrent();
			}
			InheritancePropertyEnum appearanceMethod = this.AppearanceMethod;
			if (appearanceMethod != null)
			{
				appearanceMethod.ClearCurrent();
			}
			InheritancePropertyInt32 countMeasure = this.CountMeasure;
			if (countMeasure != null)
			{
				countMeasure.ClearCurrent();
			}
			InheritancePropertyInt32 countMeasureStandard = this.CountMeasureStandard;
			if (countMeasureStandard != null)
			{
				countMeasureStandard.ClearCurrent();
			}
			InheritancePropertyBool sMC = this.SMC;
			if (sMC != null)
			{
				sMC.ClearCurrent();
			}
			this.IllObs1.ClearCurrent();
			this.IllObs2.ClearCurrent();
			this.IllObs3.ClearCurrent();
			this.IllObs1PassFail.ClearCurrent();
			this.IllObs2PassFail.ClearCurrent();
			this.IllObs3PassFail.ClearCurrent();
			this.ViewWeighted.ClearCurrent();
			this.StatisticDisplay1.ClearCurrent();
			this.StatisticDisplay2.ClearCurrent();
			this.StatisticDisplay3.ClearCurrent();
			base.MakeStandardForGroup();
		}

		/// <summary>
		/// Returns true and assigns a new delta-E child only when value matches a known method. For
		/// null or an unmatched id it returns false and leaves ToleranceSettings untouched. The
		/// methods are checked in order dEStar, dEcmc, dEStar94, dE2000, dEh, dE99, dE99o, Xyz, and
		/// the first match wins.
		/// </summary>
		internal bool SetToleranceMethode(UserTypeValue value, bool makeDefault)
		{
			if (value == null)
			{
				return false;
			}
			Spectro2ProfilerDeltaEColorSettings settings = null;
			int? id = value.Id;
            // The GetValueOrDefault comparison combined with the HasValue comparison gives
            // nullable equality. The ids match when both are null, or when both are set and equal.
            // For example, ids 3 and 3 match, while ids null and 0 do not, because their HasValue
            // results differ.
            if (id.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dEStar.Id.GetValueOrDefault() & (id != null == (SpectroGuideToleranceMethodeEnum.dEStar.Id != null)))
            {
                settings = new Spectro2ProfilerDeltaEStarSettings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else
            {
                int? id2 = value.Id;
                if (id2.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dEcmc.Id.GetValueOrDefault() & (id2 != null == (SpectroGuideToleranceMethodeEnum.dEcmc.Id != null)))
                {
                    settings = new Spectro2ProfilerDeltaECmcSettings((StandardFascade)this.Root, this.PropertyCollection);
                }
                else
                {
                    int? id3 = value.Id;
                    if (id3.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dEStar94.Id.GetValueOrDefault() & (id3 != null == (SpectroGuideToleranceMethodeEnum.dEStar94.Id != null)))
                    {
                        settings = new Spectro2ProfilerDeltaEStar94Settings((StandardFascade)this.Root, this.PropertyCollection);
                    }
                    else
                    {
                        int? id4 = value.Id;
                        if (id4.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dE2000.Id.GetValueOrDefault() & (id4 != null == (SpectroGuideToleranceMethodeEnum.dE2000.Id != null)))
                        {
                            settings = new Spectro2ProfilerDeltaE2000Settings((StandardFascade)this.Root, this.PropertyCollection);
                        }
                        else
                        {
                            int? id5 = value.Id;
                            if (id5.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dEh.Id.GetValueOrDefault() & (id5 != null == (SpectroGuideToleranceMethodeEnum.dEh.Id != null)))
                            {
                                settings = new Spectro2ProfilerDeltaEhSettings((StandardFascade)this.Root, this.PropertyCollection);
                            }
                            else
                            {
                                int? id6 = value.Id;
                                if (id6.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dE99.Id.GetValueOrDefault() & (id6 != null == (SpectroGuideToleranceMethodeEnum.dE99.Id != null)))
                                {
                                    settings = new Spectro2ProfilerDeltaE99Settings((StandardFascade)this.Root, this.PropertyCollection);
                                }
                                else
                                {
                                    int? id7 = value.Id;
                                    if (id7.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.dE99o.Id.GetValueOrDefault() & (id7 != null == (SpectroGuideToleranceMethodeEnum.dE99o.Id != null)))
                                    {
                                        settings = new Spectro2ProfilerDeltaE99oSettings((StandardFascade)this.Root, this.PropertyCollection);
                                    }
                                    else
                                    {
                                        int? id8 = value.Id;
                                        if (id8.GetValueOrDefault() == SpectroGuideToleranceMethodeEnum.Xyz.Id.GetValueOrDefault() & (id8 != null == (SpectroGuideToleranceMethodeEnum.Xyz.Id != null)))
                                        {
                                            settings = new Spectro2ProfilerDeltaEXyzSettings((StandardFascade)this.Root, this.PropertyCollection);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // makeDefault is true for a user-driven change and false during construction. The
            // assignment goes through the ToleranceSettings setter, so ChangeChild and the change
            // notification both run.
            if (settings != null)
			{
				if (makeDefault)
				{
					settings.MakeDefault();
				}
				this.ToleranceSettings = settings;
			}
			return settings != null;
		}

		/// <summary>
		/// The three lists named here are rebuilt on every read, so raising their notifications
		/// after the base refresh makes bindings read fresh lists.
		/// </summary>
		internal override void RefreshScaleSettingCollections()
		{
			base.RefreshScaleSettingCollections();
			this.RaisePropertyChanged("AvailableAppearanceScaleSettings");
			this.RaisePropertyChanged("AppearanceScaleSettings");
			this.RaisePropertyChanged("AvailableGlossScaleSettings");
		}

		/// <summary>
		/// Dispatches on the runtime type of the sender. Color groups are tested first, then
		/// appearance groups, and anything else is cast to a gloss group, so a sender of another
		/// type throws InvalidCastException. The flag is set before dispatch and reset afterwards
		/// so nested ToleranceChanged events are ignored.
		/// </summary>
		private void SyncTolerances(object sender, EventArgs e)
		{
			if (this.syncing)
			{
				return;
			}
			this.syncing = true;
			Spectro2ProfilerScaleGroupSettings settings = sender as Spectro2ProfilerScaleGroupSettings;
			if (settings != null)
			{
				this.SyncSingleTolerances(settings);
			}
			else
			{
				Spectro2ProfilerAppearanceScaleGroupSettings settings2 = sender as Spectro2ProfilerAppearanceScaleGroupSettings;
				if (settings2 != null)
				{
					this.SyncSingleTolerances(settings2);
				}
				else
				{
					Spectro2ProfilerGlossScaleGroupSettings settings3 = (Spectro2ProfilerGlossScaleGroupSettings)sender;
					this.SyncSingleTolerances(settings3);
				}
			}
			this.syncing = false;
		}

		/// <summary>
		/// The partners are every tolerance group of the same parent gloss scale except the sender.
		/// The cast of Parent assumes the group belongs to a gloss scale.
		/// </summary>
		private void SyncSingleTolerances(Spectro2ProfilerGlossScaleGroupSettings groupSettings)
		{
			foreach (Spectro2ProfilerGlossScaleGroupSettings partner in from t in ((Spectro2ProfilerGlossScaleSettings)groupSettings.Parent).ToleranceGroups
			where t != groupSettings
			select t)
			{
				this.SyncTolerances(groupSettings, partner, 1f);
			}
		}

		/// <summary>
		/// Copies the sender's limits to every other tolerance group of the same parent appearance
		/// scale.
		/// </summary>
		private void SyncSingleTolerances(Spectro2ProfilerAppearanceScaleGroupSettings groupSettings)
		{
			foreach (Spectro2ProfilerAppearanceScaleGroupSettings partner in from t in ((Spectro2ProfilerAppearanceScaleSettings)groupSettings.Parent).ToleranceGroups
			where t != groupSettings
			select t)
			{
				this.SyncTolerances(groupSettings, partner, 1f);
			}
		}

        /// <summary>
        /// Copies the sender's limits to every other tolerance group of the same parent color
        /// scale. For example, with groups A, B and C, a change in B is written to A and C.
        /// </summary>
        private void SyncSingleTolerances(Spectro2ProfilerScaleGroupSettings groupSettings)
		{
			foreach (Spectro2ProfilerScaleGroupSettings partner in from t in ((Spectro2ProfilerScaleSettings)groupSettings.Parent).ToleranceGroups
			where t != groupSettings
			select t)
			{
				this.SyncTolerances(groupSettings, partner, 1f);
			}
		}

		/// <summary>
		/// Copies only when both tolerances exist and the source has a value, so clearing a source
		/// tolerance leaves its partners as they were. All four limits are written, each scaled by
		/// factor.
		/// </summary>
		private void SyncTolerances(Spectro2ProfilerScaleGroupSettings settings, Spectro2ProfilerScaleGroupSettings partner, float factor)
		{
			if (partner.Tolerance != null && settings.Tolerance != null && settings.Tolerance.HasValue)
			{
				partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
				partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
				partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
				partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
			}
		}

		/// <summary>
		/// Uses the same rule as the color variant: copying is skipped unless both tolerances exist
		/// and the source holds a value.
		/// </summary>
		private void SyncTolerances(Spectro2ProfilerAppearanceScaleGroupSettings settings, Spectro2ProfilerAppearanceScaleGroupSettings partner, float factor)
		{
			if (partner.Tolerance != null && settings.Tolerance != null && settings.Tolerance.HasValue)
			{
				partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
				partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
				partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
				partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
			}
		}

		/// <summary>
		/// Unlike the color and appearance variants, this one does not test HasValue on the source.
		/// The partner receives whatever the four limits hold, nulls included, whenever both
		/// tolerances exist.
		/// </summary>
		private void SyncTolerances(Spectro2ProfilerGlossScaleGroupSettings settings, Spectro2ProfilerGlossScaleGroupSettings partner, float factor)
		{
			if (partner.Tolerance != null && settings.Tolerance != null)
			{
				partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
				partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
				partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
				partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
			}
		}

		/// <summary>
		/// A null limit stays null, so an unset bound is carried over as unset. Otherwise the value
		/// is multiplied by factor. Every caller passes 1, so for example 2.5 is copied as 2.5.
		/// </summary>
		private float? CalculateValue(float? value, float factor)
		{
			if (!value.HasValue)
			{
				return null;
			}
			return new float?(value.GetValueOrDefault() * factor);
		}
	}
}
