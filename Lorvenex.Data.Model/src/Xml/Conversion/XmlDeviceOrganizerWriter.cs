/*
 * Serializes an organizer for one device family into an XML document whose root holds params,
 * settings, blocks, check zones and scales, in that order. Every section is built from an
 * OrganizerFascade wrapped around the organizer, and the family picks which device settings branch
 * is read. Blocks must be built before check zones: LoadBlocks fills the blocks field, and the
 * check zone queries read it through LoadBlockNumber while the checkzones element enumerates them.
 * A writer instance therefore holds per-call state in that field, which each ToXml call resets.
 */
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.CloudRunner;
using Lorvenex.Data.Model.Organizers;
using Lorvenex.Data.Model.WaveScan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml.Conversion
{
	/// <summary>
	/// Device family writer for organizers, building on the base writer's CreateSetting, ToBool and
	/// attribute names.
	/// </summary>
	public class XmlDeviceOrganizerWriter : XmlDeviceWriter
	{
		/// <summary>
		/// Distinct check zone group names from the last LoadBlocks call, in first-seen order; null
		/// for families without groups, so LoadBlockNumber falls back to 21.
		/// </summary>
		private List<string> blocks;

		/// <summary>
		/// params1 filters the tag values of parameter 1 by text, and params2 filters standards by
		/// Guid; a null list keeps every entry.
		/// </summary>
		public XDocument ToXml(DeviceFamily family, Organizer organizer, List<string> params1, List<Guid> params2)
		{
			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}
			OrganizerFascade organizerFascade = new OrganizerFascade(organizer);
			XDocument xDocument = new XDocument();
			// Arguments are evaluated left to right, so LoadBlocks sets the blocks field before
			// LoadCheckZones builds its elements; swapping them would number every WaveScan or
			// CloudRunner zone 21. A null section, such as scales for an unknown family, is
			// dropped by XElement.
			xDocument.Add(new XElement("organizer", LoadParams(family, organizerFascade, params1, params2), LoadSettings(family, organizerFascade), LoadBlocks(family, organizerFascade), LoadCheckZones(family, organizerFascade), LoadScales(family, organizerFascade)));
			return xDocument;
		}

		/// <summary>
		/// Writes with no filtering of tag values or standards.
		/// </summary>
		public XDocument ToXml(DeviceFamily family, Organizer organizer)
		{
			return ToXml(family, organizer, null, null);
		}

		private XElement LoadParams(DeviceFamily family, OrganizerFascade fascade, List<string> params1, List<Guid> params2)
		{
			// Positions 1 and 3 come from tag values, with only position 1 filtered, and position
			// 2 holds the standards; positions 4 and 5 are appended below.
			XElement xElement = new XElement("params", LoadParams(fascade.Parameter1, 1, params1), LoadStandards(fascade, params2), LoadParams(fascade.Parameter3, 3, null));
			bool inputId = false;
			bool inputComment = false;
			// Each branch reads InputId and InputComment from that family's standard settings;
			// other families leave both false.
			if (family == DeviceFamily.BYKmacFamily)
			{
				inputId = fascade.Devices.LORVENEXMacSettings.Standard.InputId.Value;
				inputComment = fascade.Devices.LORVENEXMacSettings.Standard.InputComment.Value;
			}
			else if (family == DeviceFamily.CloudRunnerFamily)
			{
				inputId = fascade.Devices.CloudRunnerSettings.Standard.InputId.Value;
				inputComment = fascade.Devices.CloudRunnerSettings.Standard.InputComment.Value;
			}
			else if (family == DeviceFamily.WaveScanFamily)
			{
				inputId = fascade.Devices.WaveScanSettings.Standard.InputId.Value;
				inputComment = fascade.Devices.WaveScanSettings.Standard.InputComment.Value;
			}
			else if (family == DeviceFamily.WaveScanTFamily)
			{
				inputId = fascade.Devices.WaveScanTSettings.Standard.InputId.Value;
				inputComment = fascade.Devices.WaveScanTSettings.Standard.InputComment.Value;
			}
			// Position 4 takes the InputComment flag (inputComment) and position 5 takes the InputId flag
			// (inputId). Families not listed above write both as false.
			xElement.Add(new XElement("param", new XAttribute("addnew", inputComment ? TrueValue : FalseValue), new XAttribute("list", FalseValue), new XAttribute("standard", FalseValue), new XAttribute(XmlPos, 4)), new XElement("param", new XAttribute("addnew", inputId ? TrueValue : FalseValue), new XAttribute("list", FalseValue), new XAttribute("standard", FalseValue), new XAttribute(XmlPos, 5)));
			return xElement;
		}

		/// <summary>
		/// A parameter with tag values is written as a list, filtered by containsList. Example:
		/// tags {A, B, C} with containsList {B} give one value B. If the filter removes all, an
		/// empty list element remains with list still true.
		/// </summary>
		private XElement LoadParams(OrganizerParameterFascade fascade, int pos, List<string> containsList)
		{
			if (fascade.TagValues != null && fascade.TagValues.Any())
			{
				return new XElement("param", new XAttribute("addnew", FalseValue), new XAttribute("list", TrueValue), new XAttribute("standard", FalseValue), new XAttribute(XmlPos, pos), new XElement("list", from s in fascade.TagValues
				where containsList == null || containsList.Contains(s)
				select new XElement("value", s)));
			}
			// No tag values: a plain param with list false and no child elements.
			return new XElement("param", new XAttribute("addnew", FalseValue), new XAttribute("list", FalseValue), new XAttribute("standard", FalseValue), new XAttribute(XmlPos, pos), null);
		}

		private XElement LoadCheckZones(DeviceFamily family, OrganizerFascade fascade)
		{
			return new XElement("checkzones", new XAttribute("addnew", FalseValue), SelectCheckZones(family, fascade));
		}

		private XElement LoadScales(DeviceFamily family, OrganizerFascade fascade)
		{
			// BYKmac gets an empty scales element; an unlisted family gets null, so no scales
			// element is written.
			if (family == DeviceFamily.BYKmacFamily)
			{
				return LoadBYKmacScales(fascade);
			}
			if (family == DeviceFamily.WaveScanFamily)
			{
				return LoadWaveScanScales(fascade, waveScanT: false);
			}
			if (family == DeviceFamily.WaveScanTFamily)
			{
				return LoadWaveScanScales(fascade, waveScanT: true);
			}
			if (family == DeviceFamily.CloudRunnerFamily)
			{
				return LoadCloudRunnerScales(fascade);
			}
			return null;
		}

		private XElement LoadBYKmacScales(OrganizerFascade fascade)
		{
			return new XElement("scales");
		}

		private XElement LoadWaveScanScales(OrganizerFascade fascade, bool waveScanT)
		{
			if (fascade.Devices == null)
			{
				return null;
			}
			// Both WaveScan families share one settings type; the flag only picks which branch is
			// read.
			OrganizerWaveScanDeviceFamilySettings organizerWaveScanDeviceFamilySettings = (waveScanT ? fascade.Devices.WaveScanTSettings : fascade.Devices.WaveScanSettings);
			if (organizerWaveScanDeviceFamilySettings == null)
			{
				return null;
			}
			// Without SMC every stderr value is written as 0 instead of the group's StdError.
			bool smc = organizerWaveScanDeviceFamilySettings.Standard.SMC.Value;
			int pos = 1;
			// Only active scales with a device parameter are kept, ordered by Position; pos++ runs
			// as the sorted results are projected, so XmlPos counts 1, 2, 3 in output order
			// whatever the original Position values. Tolerance group names are lowercased.
			return new XElement("scales", new XAttribute("Device", "WaveScan"), from s in organizerWaveScanDeviceFamilySettings.Standard.WaveScanSettings.Children.OfType<WaveScanScaleSettings>()
			where s.IsActive && s.DeviceScaleParameter != null
			orderby s.Position
			select new XElement("scale", new XAttribute("id", s.DeviceScaleParameter.Id), new XAttribute(Xmlname, s.DeviceScaleParameter.ShortName), new XAttribute(XmlPos, pos++), from g in s.ToleranceGroups
			select new XElement("stderr", new XAttribute(Xmlname, g.ToleranceGroup.Name.ToLower()), smc ? g.StdError.Value : 0f)));
		}

		private XElement LoadCloudRunnerScales(OrganizerFascade fascade)
		{
			// Any missing level of the CloudRunner settings path yields no scales element instead
			// of an exception.
			if (fascade.Devices == null || fascade.Devices.CloudRunnerSettings == null || fascade.Devices.CloudRunnerSettings.Standard == null || fascade.Devices.CloudRunnerSettings.Standard.CloudRunnerSettings == null)
			{
				return null;
			}
			List<int> angleArray = new List<int>();
			OrganizerCloudRunnerDeviceFamilyStandard standard = fascade.Devices.CloudRunnerSettings.Standard;
			// Enabled angles are collected in fixed order 15, 45, 60 and crossed with every scale
			// below.
			if (standard.Angle15.Value)
			{
				angleArray.Add(15);
			}
			if (standard.Angle45.Value)
			{
				angleArray.Add(45);
			}
			if (standard.Angle60.Value)
			{
				angleArray.Add(60);
			}
			int pos = 1;
			// Each active scale emits one element per enabled angle that maps to a device
			// parameter. OrderBy is stable, so angles stay in 15, 45, 60 order within a scale.
			// Example: scales at Position 1 and 2 with angles 15 and 60 give pos 1 to 4: first@15,
			// first@60, second@15, second@60. Both stderr values are always 0.
			return new XElement("scales", new XAttribute("Device", "CloudRunner"), from s in fascade.Devices.CloudRunnerSettings.Standard.CloudRunnerSettings.Children.OfType<CloudRunnerScaleSettings>()
			from a in angleArray
			let deviceScale = s.GetDeviceScaleParameterFromAngle(a)
			where deviceScale != null && s.IsActive
			orderby s.Position
			select new XElement("scale", new XAttribute("id", deviceScale.Id), new XAttribute(Xmlname, deviceScale.ShortName), new XAttribute(XmlPos, pos++), new XElement("stderr", new XAttribute(Xmlname, "horizontal"), 0), new XElement("stderr", new XAttribute(Xmlname, "vertical"), 0)));
		}

		/// <summary>
		/// Returns a lazy query; it is enumerated when LoadCheckZones wraps it in the checkzones
		/// element, after blocks is set.
		/// </summary>
		private IEnumerable<XElement> SelectCheckZones(DeviceFamily family, OrganizerFascade fascade)
		{
			if (family == DeviceFamily.BYKmacFamily)
			{
				return LoadBYKmacCheckZones(fascade.Devices.LORVENEXMacSettings);
			}
			if (family == DeviceFamily.WaveScanFamily)
			{
				return LoadWaveScanCheckZones(fascade.Devices.WaveScanSettings);
			}
			if (family == DeviceFamily.WaveScanTFamily)
			{
				return LoadWaveScanCheckZones(fascade.Devices.WaveScanTSettings);
			}
			if (family == DeviceFamily.CloudRunnerFamily)
			{
				return LoadCloudRunnerCheckZones(fascade.Devices.CloudRunnerSettings);
			}
			return null;
		}

		private IEnumerable<XElement> LoadBYKmacCheckZones(OrganizerBYKmacDeviceFamilySettings fascade)
		{
			// BYKmac zones always write block number 21 and take curvature from the zone instead
			// of a scan length.
			return from zone in fascade.CheckZones
			select new XElement("checkzone", new XAttribute(XmlPos, zone.Position), new XElement(Xmlname, zone.Name), new XElement("settings", CreateSetting("Sample curvature", zone.Standard.Curvature), CreateSetting("count measure", zone.Standard.CountMeasure.Value), CreateSetting("Block number", 21)));
		}

		private IEnumerable<XElement> LoadWaveScanCheckZones(OrganizerWaveScanDeviceFamilySettings fascade)
		{
			// The block number is the 1-based index of the zone's group in blocks, or 21 when it
			// is not found.
			return from zone in fascade.CheckZones
			select new XElement("checkzone", new XAttribute(XmlPos, zone.Position), new XElement(Xmlname, zone.Name), new XElement("settings", CreateSetting("scanlength", zone.Standard.ScanLength.Value), CreateSetting("count measure", zone.Standard.CountMeasure.Value), CreateSetting("Block number", LoadBlockNumber(zone.Group.Value))));
		}

		private IEnumerable<XElement> LoadCloudRunnerCheckZones(OrganizerCloudRunnerDeviceFamilySettings fascade)
		{
			return from zone in fascade.CheckZones
			select new XElement("checkzone", new XAttribute(XmlPos, zone.Position), new XElement(Xmlname, zone.Name), new XElement("settings", CreateSetting("scanlength", zone.Standard.ScanLength.Value), CreateSetting("count measure", zone.Standard.CountMeasure.Value), CreateSetting("Block number", LoadBlockNumber(zone.Group.Value))));
		}

		private XElement LoadBlocks(DeviceFamily family, OrganizerFascade fascade)
		{
			XElement xElement = new XElement("blocks");
			// Cleared first so an earlier call's groups never leak into this document; BYKmac and
			// unknown families keep it null.
			blocks = null;
			if (family == DeviceFamily.WaveScanFamily)
			{
				// Only zones with a non-empty group count. Example: groups A, B, A and one without
				// a group give blocks [A, B].
				blocks = (from s in fascade.Devices.WaveScanSettings.CheckZones.OfType<OrganizerWaveScanCheckZoneSettings>()
				where s.Group != null && !string.IsNullOrEmpty(s.Group.Value)
				select s.Group.Value).Distinct().ToList();
			}
			else if (family == DeviceFamily.WaveScanTFamily)
			{
				blocks = (from s in fascade.Devices.WaveScanTSettings.CheckZones.OfType<OrganizerWaveScanCheckZoneSettings>()
				where s.Group != null && !string.IsNullOrEmpty(s.Group.Value)
				select s.Group.Value).Distinct().ToList();
			}
			else if (family == DeviceFamily.CloudRunnerFamily)
			{
				blocks = (from s in fascade.Devices.CloudRunnerSettings.CheckZones.OfType<OrganizerCloudRunnerCheckZoneSettings>()
				where s.Group != null && !string.IsNullOrEmpty(s.Group.Value)
				select s.Group.Value).Distinct().ToList();
			}
			if (blocks != null)
			{
				int blockNumber = 1;
				// Numbers follow blocks order from 1, matching what LoadBlockNumber returns for
				// each group name.
				foreach (string block in blocks)
				{
					xElement.Add(new XElement("block", new XAttribute("number", blockNumber++), new XAttribute(Xmlname, block)));
				}
			}
			return xElement;
		}

		/// <summary>
		/// Kept as a wrapper over SelectSettings; an unknown family yields null and the settings
		/// element is omitted.
		/// </summary>
		private XElement LoadSettings(DeviceFamily family, OrganizerFascade fascade)
		{
			return SelectSettings(family, fascade);
		}

		private XElement SelectSettings(DeviceFamily family, OrganizerFascade fascade)
		{
			if (family == DeviceFamily.BYKmacFamily)
			{
				return LoadBYKmacSettings(fascade.Devices.LORVENEXMacSettings);
			}
			if (family == DeviceFamily.WaveScanFamily)
			{
				return LoadWaveScanSettings(fascade.Devices.WaveScanSettings);
			}
			if (family == DeviceFamily.WaveScanTFamily)
			{
				return LoadWaveScanSettings(fascade.Devices.WaveScanTSettings);
			}
			if (family == DeviceFamily.CloudRunnerFamily)
			{
				return LoadCloudRunnerSettings(fascade.Devices.CloudRunnerSettings);
			}
			return null;
		}

		private XElement LoadBYKmacSettings(OrganizerBYKmacDeviceFamilySettings fascade)
		{
			OrganizerBYKmacDeviceFamilyStandard standard = fascade.Standard;
			// CanDeleteData is the inverse of TestSerieProtected. Std Err is nonzero only when SMC
			// is on and StdError has a value, and Math.Round uses banker's rounding, so 2.6 gives
			// 3 and 2.5 gives 2. Display angle values depend on the measure mode via
			// ToDisplayAngle.
			return new XElement("settings", CreateSetting("Interrupt", ToBool(fascade.Standard.Interrupt.Value)), CreateSetting("autofire", ToBool(value: false)), CreateSetting(XmlSpectrum, ToBool(value: true)), CreateSetting("CanDeleteData", ToBool(!fascade.Standard.TestSerieProtected.Value)), CreateSetting("CanDelete", ToBool(value: false)), CreateSetting("CanChange", ToBool(value: false)), CreateSetting("autoStd", ToBool(value: false)), CreateSetting("Statistic Display", standard.StatisticDisplay), CreateSetting("SMC", ToBool(standard.SMC.Value)), CreateSetting(XmlMeasureMode, standard.MeasureMode), CreateSetting("Correction", ToBool(value: false)), CreateSetting("Def Sample curvature", "flat"), CreateSetting("Def Block number", 21), CreateSetting("Std Err", (fascade.Standard.SMC.Value && fascade.Standard.StdError.HasCurrentValue) ? System.Math.Round((double)fascade.Standard.StdError.Value) : 0.0), CreateTempControlSettings(fascade), CreateSetting("Display Angle -15", ToDisplayAngle(standard, standard.AngleMinus15)), CreateSetting("Display Angle 15", ToDisplayAngle(standard, standard.Angle15)), CreateSetting("Display Angle 25", ToDisplayAngle(standard, standard.Angle25)), CreateSetting("Display Angle 45", ToDisplayAngle(standard, standard.Angle45)), CreateSetting("Display Angle 75", ToDisplayAngle(standard, standard.Angle75)), CreateSetting("Display Angle 110", ToDisplayAngle(standard, standard.Angle110)));
		}

		/// <summary>
		/// Yields only the temperature settings that hold a value; XElement flattens the sequence
		/// into the parent settings, so absent values leave no element.
		/// </summary>
		private IEnumerable<XElement> CreateTempControlSettings(OrganizerBYKmacDeviceFamilySettings fascade)
		{
			if (fascade.Standard == null)
			{
				yield break;
			}
			if (fascade.Standard.TemperatureControl.HasCurrentValue)
			{
				yield return CreateSetting("Temp Control", ToBool(fascade.Standard.TemperatureControl.Value));
			}
			if (fascade.Standard.TemperatureControlMin.HasCurrentValue)
			{
				yield return CreateSetting("Temp Alarm min", fascade.Standard.TemperatureControlMin);
			}
			if (fascade.Standard.TemperatureControlMax.HasCurrentValue)
			{
				yield return CreateSetting("Temp Alarm max", fascade.Standard.TemperatureControlMax);
			}
		}

		private XElement LoadWaveScanSettings(OrganizerWaveScanDeviceFamilySettings fascade)
		{
			OrganizerWaveScanDeviceFamilyStandard standard = fascade.Standard;
			// Unlike BYKmac, correction and plausibility come from the standard settings, and no
			// spectrum, measure mode or angle settings are written.
			return new XElement("settings", CreateSetting("Interrupt", ToBool(fascade.Standard.Interrupt.Value)), CreateSetting("autofire", ToBool(value: false)), CreateSetting("CanDeleteData", ToBool(!fascade.Standard.TestSerieProtected.Value)), CreateSetting("SMC", ToBool(standard.SMC.Value)), CreateSetting("Def Sample curvature", "flat"), CreateSetting("Def Block number", 21), CreateSetting("correction", ToBool(standard.Correction.Value)), CreateSetting("plausibility", ToBool(standard.PlausibilityControl.Value)), CreateSetting("Statistic Display", standard.StatisticDisplay));
		}

		private XElement LoadCloudRunnerSettings(OrganizerCloudRunnerDeviceFamilySettings fascade)
		{
			OrganizerCloudRunnerDeviceFamilyStandard standard = fascade.Standard;
			// CloudRunner writes correction and plausibility as false constants and has no SMC
			// setting.
			return new XElement("settings", CreateSetting("Interrupt", ToBool(fascade.Standard.Interrupt.Value)), CreateSetting("autofire", ToBool(value: false)), CreateSetting("CanDeleteData", ToBool(!fascade.Standard.TestSerieProtected.Value)), CreateSetting("Def Sample curvature", "flat"), CreateSetting("Def Block number", 21), CreateSetting("correction", ToBool(value: false)), CreateSetting("plausibility", ToBool(value: false)), CreateSetting("Statistic Display", standard.StatisticDisplay));
		}

		private XElement LoadStandards(OrganizerFascade fascade, List<Guid> params2)
		{
			// Standards fill position 2 as a list flagged standard; params2 filters by Guid but
			// Name is written. With no Standards collection the param has no list child.
			return new XElement("param", new XAttribute("addnew", FalseValue), new XAttribute("list", TrueValue), new XAttribute("standard", TrueValue), new XAttribute(XmlPos, 2), (fascade.ParameterStandards.Standards != null) ? new XElement("list", from s in fascade.ParameterStandards.Standards
			where params2 == null || params2.Contains(s.Guid)
			select new XElement("value", s.Name)) : null);
		}

		private int ToDisplayAngle(OrganizerBYKmacDeviceFamilyStandard standard, ScaleSettingsFascade setting)
		{
			// Outside absolute mode every display angle gets 1 regardless of its own enabled
			// state.
			if (standard.MeasureMode.Value != MeasureModeEnum.AbsoluteMode)
			{
				return 1;
			}
			return ToBool(setting.IsEnabled);
		}

		protected override string GetSettingsElementName()
		{
			return "setting";
		}

		/// <summary>
		/// Maps a group name to its 1-based block number. Example: with blocks [A, B], A gives 1, B
		/// gives 2, and an unknown name or null blocks gives 21, the same default written as Def
		/// Block number.
		/// </summary>
		private int LoadBlockNumber(string name)
		{
			if (blocks == null)
			{
				return 21;
			}
			int index = blocks.IndexOf(name);
			if (index < 0)
			{
				return 21;
			}
			return index + 1;
		}
	}
}
