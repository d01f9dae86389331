/*
 * Holds film thickness scale tolerances as two child groups, horizontal and vertical, each built
 * with the same edit flags and allowed value bounds passed to the constructor. Two float
 * properties hold the allowed percentages of warnings and failures. Tolerance changes raised by
 * either group are re-raised through this object's ToleranceChanged event, with that group as the
 * sender. Both groups default to absolute, asymmetric limits that are NaN for Data and 0
 * otherwise, while any other group falls back to the base default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.FilmThickness
{
	public class FilmThicknessScaleSettings : ToleranceScaleSettingsFascade
	{
		public event EventHandler ToleranceChanged;

		/// <summary>
		/// The four canSet flags and the two bounds are stored here and also passed unchanged to
		/// both group children.
		/// </summary>
		private readonly bool canSetMinFailed;
		private readonly bool canSetMinWarning;
		private readonly bool canSetMaxWarning;
		private readonly bool canSetMaxFailed;
		/// <summary>
		/// By the constructor defaults, values are bounded below by 0 and, with null, left
		/// unbounded above.
		/// </summary>
		private readonly float? minValueAllowed;
		private readonly float? maxValueAllowed;

		public FilmThicknessScaleSettings(FilmThicknessSettings parent
            , NumberRange.NumberRangeId id
			, DeviceScaleParameter scaleParameter
			, bool canSetMinFailed = true
			, bool canSetMinWarning = true
			, bool canSetMaxWarning = true
			, bool canSetMaxFailed = true
			, float? minValueAllowed = 0
			, float? maxValueAllowed = null,
			bool canSetTarget = true)
			: base(parent.Root, parent, id)
		{
			this.canSetMinFailed = canSetMinFailed;
			this.canSetMinWarning = canSetMinWarning;
			this.canSetMaxWarning = canSetMaxWarning;
			this.canSetMaxFailed = canSetMaxFailed;
			this.minValueAllowed = minValueAllowed;
			this.maxValueAllowed = maxValueAllowed;
			this.DeviceScaleParameter = scaleParameter;

			// The horizontal group always receives true as its last argument, so canSetTarget
			// affects only the vertical group; it also reads WithTolerances through a cast of
			// this.Parent rather than from parent.
			var hs = new FilmThicknessScaleGroupSettings(this, ToleranceGroup.Horizontal, ((FilmThicknessSettings)this.Parent).WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed, true);
			this.Add(hs);
			// Each group's ToleranceChanged is routed to HandleToleranceChanged, which lets
			// subscribers on this object see changes from either group.
			hs.ToleranceChanged += this.HandleToleranceChanged;

			var vs = new FilmThicknessScaleGroupSettings(this, ToleranceGroup.Vertical, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed, canSetTarget);
			this.Add(vs);
			vs.ToleranceChanged += this.HandleToleranceChanged;
			
			AllowPercentWarnings = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection,
				new PropertyIdentifier(NumberRange.Id_FilmThicknessAllowWarnings), 0, 0, 1));
			AllowPercentFailures = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection,
				new PropertyIdentifier(NumberRange.Id_FilmThicknessAllowFailures), 0, 0, 1));
		}

		public InheritancePropertyFloat AllowPercentFailures { get; }

		public InheritancePropertyFloat AllowPercentWarnings { get; }

		public DeviceScaleParameter DeviceScaleParameter { get; }

		/// <summary>
		/// Children is filtered by type each time this is enumerated, so the result reflects the
		/// children present at that moment, including both groups added in the constructor.
		/// </summary>
		public IEnumerable<FilmThicknessScaleGroupSettings> ToleranceGroups => this.Children.OfType<FilmThicknessScaleGroupSettings>();

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, DefaultToleranceType type)
		{
			// Groups are matched by Guid, not by reference, so any ToleranceGroup instance with
			// the horizontal Guid takes this branch.
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.Absolute,
					IsSymmetric = false,
					MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
					MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
					MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
					MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0
				};
			}

			// The vertical defaults are currently identical to the horizontal ones; the two
			// branches are kept separate.
			if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.Absolute,
					IsSymmetric = false,
					MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
					MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
					MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
					MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0
				};
			}

			// Any group that is neither horizontal nor vertical uses the base class default.
			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}

		private void HandleToleranceChanged(object sender, EventArgs e)
		{
			// The cast depends on this handler being attached only to
			// FilmThicknessScaleGroupSettings instances, as the constructor does.
			this.OnToleranceChanged((FilmThicknessScaleGroupSettings)sender);
		}

		protected virtual void OnToleranceChanged(FilmThicknessScaleGroupSettings scaleGroupSettings)
		{
			// Subscribers receive the changed group as sender, not this settings object; with no
			// subscribers, nothing happens.
			this.ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
		}
	}
}
