/*
 * Lays out visible children in lines that wrap when the next item would pass the available length
 * or when MaxColumns items already sit in the line. InnerMargin separates items within a line and
 * BlockMargin separates lines. Orientation picks the axis: UVSize maps width and height onto U,
 * the length along a line, and V, the thickness across lines, so one walk serves both directions.
 * GetSizes resolves ItemWidth and ItemHeight for each pass and, in Adaptive mode, stretches the
 * item width so a whole number of columns fills the viewport. MeasureOverride and ArrangeOverride
 * repeat the same wrapping walk; arrange reads the DesiredSize values left by measure and hands
 * each finished line to arrangeLine.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace This.Controls {
	public class SpacedWrapPanel : Panel {
		/// <summary>
		/// Attached per-child override of the gap placed before that child in its line; null leaves
		/// the panel's InnerMargin in effect (see CalcInnerMargin).
		/// </summary>
		public static readonly DependencyProperty ElementInnerMarginProperty = DependencyProperty.RegisterAttached(
			"ElementInnerMargin",
			typeof(double?),
			typeof(SpacedWrapPanel),
			new FrameworkPropertyMetadata((object) null)
		);
		/// <summary>
		/// Gap along a line between neighbouring items; CalcInnerMargin treats negative values as
		/// 0. Its metadata has no AffectsMeasure option, so a change alone does not invalidate
		/// layout.
		/// </summary>
		public static readonly DependencyProperty InnerMarginProperty = DependencyProperty.Register(
			"InnerMargin",
			typeof(double),
			typeof(SpacedWrapPanel),
			new UIPropertyMetadata(0.0, OnInnerMarginChanged)
		);
		/// <summary>
		/// Gap between consecutive lines; measure and arrange clamp it to at least 0.
		/// </summary>
		public static readonly DependencyProperty BlockMarginProperty = DependencyProperty.Register(
			"BlockMargin",
			typeof(double),
			typeof(SpacedWrapPanel),
			new UIPropertyMetadata(0.0, OnBlockMarginChanged)
		);
		/// <summary>
		/// Largest number of items per line; the default int.MaxValue leaves wrapping to the
		/// available length alone.
		/// </summary>
		public static readonly DependencyProperty MaxColumnsProperty = DependencyProperty.Register(
			"MaxColumns",
			typeof(int),
			typeof(SpacedWrapPanel),
			new UIPropertyMetadata(int.MaxValue, OnMaxColumnsChanged)
		);
		/// <summary>
		/// When true, lines are sized from each child's DesiredSize even if ItemWidth or ItemHeight
		/// is set; children are still measured against those item sizes.
		/// </summary>
		public static readonly DependencyProperty UseDesiredSizeProperty = DependencyProperty.Register(
			"UseDesiredSize",
			typeof(bool),
			typeof(SpacedWrapPanel),
			new UIPropertyMetadata(false, OnUseDesiredSizeChanged)
		);
		/// <summary>
		/// GetSizes checks this for the Adaptive flag, which enables column stretching.
		/// </summary>
		public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
			"Mode",
			typeof(SpacedWrapPanelMode),
			typeof(SpacedWrapPanel),
			new UIPropertyMetadata(SpacedWrapPanelMode.Fixed, OnModeChanged)
		);
		/// <summary>
		/// Caps only the height a child is measured against; NaN means no cap.
		/// </summary>
		public static readonly DependencyProperty MaxItemHeightProperty = DependencyProperty.Register(
			"MaxItemHeight",
			typeof(double),
			typeof(SpacedWrapPanel),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsMeasure,
				OnMaxItemHeightChanged),
			IsWidthHeightValid
		);
		/// <summary>
		/// NaN means unset. A set value is capped at the viewport width and used as the width
		/// children are measured against. Unless UseDesiredSize is true, it is also each item's
		/// width when lines are sized; arrange uses it as slot length only in Horizontal
		/// orientation.
		/// </summary>
		public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
			"ItemWidth",
			typeof(double),
			typeof(SpacedWrapPanel),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsMeasure
			),
			IsWidthHeightValid
		);
		/// <summary>
		/// Same rules as ItemWidth, for height; arrange uses it as slot length only in Vertical
		/// orientation.
		/// </summary>
		public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
			"ItemHeight",
			typeof(double),
			typeof(SpacedWrapPanel),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsMeasure
			),
			IsWidthHeightValid
		);
		/// <summary>
		/// Reuses StackPanel's Orientation property; the change callback copies each new value into
		/// _orientation.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = StackPanel.OrientationProperty.AddOwner(
			typeof(SpacedWrapPanel),
			new FrameworkPropertyMetadata(
				Orientation.Horizontal,
				FrameworkPropertyMetadataOptions.AffectsMeasure,
				OnOrientationChanged
			)
		);

		/// <summary>
		/// Cached copy of Orientation that the property getter returns, kept in step by
		/// OnOrientationChanged; the constructor sets it to match the metadata default.
		/// </summary>
		private Orientation _orientation;

		public SpacedWrapPanel() {
			this._orientation = Orientation.Horizontal;
		}

		public static double? GetElementInnerMargin(DependencyObject obj) => (double?) obj.GetValue(ElementInnerMarginProperty);
		public static void SetElementInnerMargin(DependencyObject obj, double? value) {
			obj.SetValue(ElementInnerMarginProperty, value);
		}
		public double InnerMargin {
			get => (double) GetValue(InnerMarginProperty);
			set => SetValue(InnerMarginProperty, value);
		}

		/// <summary>
		/// Overridable hook called after InnerMargin changes; the static callback below forwards to
		/// it. BlockMargin, MaxColumns, UseDesiredSize, Mode and MaxItemHeight follow the same
		/// pattern.
		/// </summary>
		protected virtual void OnInnerMarginChanged(double newValue, double oldValue) { }
		private static void OnInnerMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnInnerMarginChanged((double) e.NewValue, (double) e.OldValue);
			}
		}
		public double BlockMargin {
			get => (double) GetValue(BlockMarginProperty);
			set => SetValue(BlockMarginProperty, value);
		}

		protected virtual void OnBlockMarginChanged(double newValue, double oldValue) { }
		private static void OnBlockMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnBlockMarginChanged((double) e.NewValue, (double) e.OldValue);
			}
		}
		public int MaxColumns {
			get => (int) GetValue(MaxColumnsProperty);
			set => SetValue(MaxColumnsProperty, value);
		}

		protected virtual void OnMaxColumnsChanged(int newValue, int oldValue) { }
		private static void OnMaxColumnsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnMaxColumnsChanged((int) e.NewValue, (int) e.OldValue);
			}
		}
		public bool UseDesiredSize {
			get => (bool) GetValue(UseDesiredSizeProperty);
			set => SetValue(UseDesiredSizeProperty, value);
		}

		protected virtual void OnUseDesiredSizeChanged(bool newValue, bool oldValue) { }
		private static void OnUseDesiredSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnUseDesiredSizeChanged((bool) e.NewValue, (bool) e.OldValue);
			}
		}
		public SpacedWrapPanelMode Mode {
			get => (SpacedWrapPanelMode) GetValue(ModeProperty);
			set => SetValue(ModeProperty, value);
		}

		protected virtual void OnModeChanged(SpacedWrapPanelMode newValue, SpacedWrapPanelMode oldValue) { }
		private static void OnModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnModeChanged((SpacedWrapPanelMode) e.NewValue, (SpacedWrapPanelMode) e.OldValue);
			}
		}
		public double MaxItemHeight {
			get => (double) GetValue(MaxItemHeightProperty);
			set => SetValue(MaxItemHeightProperty, value);
		}

		protected virtual void OnMaxItemHeightChanged(double newValue, double oldValue) { }
		private static void OnMaxItemHeightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var panel = sender as SpacedWrapPanel;

			if (panel != null) {
				panel.OnMaxItemHeightChanged((double) e.NewValue, (double) e.OldValue);
			}
		}
		/// <summary>
		/// Accepts NaN (unset) or any finite value of 0 or more; negatives and both infinities are
		/// rejected.
		/// </summary>
		private static bool IsWidthHeightValid(object value) {
			var v = (double) value;

			return Double.IsNaN(v) || (v >= 0 && !Double.IsPositiveInfinity(v));
		}

		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		public double ItemWidth {
			get => (double) GetValue(ItemWidthProperty);
			set => SetValue(ItemWidthProperty, value);
		}

		[System.ComponentModel.TypeConverter(typeof(LengthConverter))]
		public double ItemHeight {
			get => (double) GetValue(ItemHeightProperty);
			set => SetValue(ItemHeightProperty, value);
		}

		public Orientation Orientation {
			get => this._orientation;
			set => this.SetValue(OrientationProperty, value);
		}

		private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((SpacedWrapPanel) d)._orientation = (Orientation) e.NewValue;
		}

		/// <summary>
		/// Reports the size the children need: the longest line along U, and along V the sum of
		/// line thicknesses plus BlockMargin between lines.
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			var blockMargin = Math.Max(0, BlockMargin);
			var curLineSize = new UVSize(this.Orientation);
			var panelSize = new UVSize(this.Orientation);
			var uvConstraint = new UVSize(this.Orientation, constraint.Width, constraint.Height);
			var sizeContext = this.GetSizes(constraint);
			// Children are measured against the item size where one is set, otherwise against the
			// whole panel constraint, rounded down.
			var childConstraint = new Size(
				Math.Floor(sizeContext.itemWidthSet ? sizeContext.itemWidth : constraint.Width),
				Math.Floor(sizeContext.itemHeightSet ? sizeContext.itemHeight : constraint.Height)
			);

			// MaxItemHeight can only lower the measure height, never raise it.
			if (!Double.IsNaN(this.MaxItemHeight)) {
				childConstraint = new Size(childConstraint.Width, Math.Min(Math.Floor(this.MaxItemHeight), childConstraint.Height));
			}

			var children = InternalChildren;
			var childNum = 0;
			var hasLineElement = false;

			for (int i = 0, _ = children.Count; i < _; i++) {
				UIElement child = children[i];

				if (!IsValidChild(child)) {
					continue;
				}

				child.Measure(childConstraint);

				// Children with zero desired width or height take no space and add no gap; arrange
				// and arrangeLine skip them by the same test.
				if (child.DesiredSize.Width == 0 || child.DesiredSize.Height == 0) {
					continue;
				}

				// Where an item size is set, every item counts as that size on that axis, even if
				// the child wants less.
				var childSize = new UVSize(
					this.Orientation,
					(sizeContext.itemWidthSet && !UseDesiredSize) ? sizeContext.itemWidth : child.DesiredSize.Width,
					(sizeContext.itemHeightSet && !UseDesiredSize) ? sizeContext.itemHeight : child.DesiredSize.Height
				);

				// Each child's margin is the gap before it, added only when the line already holds
				// an item, so a line never starts with a gap.
				var innerMargin = CalcInnerMargin(child);

				if (hasLineElement) {
					curLineSize.U += innerMargin;
				}

				// Wrap when MaxColumns items are already in the line, or when this child plus its
				// gap would pass the available length. Example: width 100, InnerMargin 5, items 30
				// wide: the line grows 30, 65, 100; the fourth gives 105 + 30 > 100 and wraps.
				if (childNum == MaxColumns || DoubleUtil.GreaterThan(curLineSize.U + childSize.U, uvConstraint.U)) {
					childNum = 0;
					// The gap was added for the child that now moves to the next line, so it is
					// taken back off; in the example the line counts 100, not 105.
					panelSize.U = Math.Max(curLineSize.U - innerMargin, panelSize.U);
					panelSize.V += curLineSize.V + blockMargin;
					curLineSize = childSize;

					// A child longer than the available length still gets a line of its own, and
					// the next child starts a fresh empty line.
					if (DoubleUtil.GreaterThan(childSize.U, uvConstraint.U)) {
						panelSize.U = Math.Max(childSize.U, panelSize.U);
						panelSize.V += childSize.V + blockMargin;
						curLineSize = new UVSize(Orientation);
						hasLineElement = false;
					} else {
						hasLineElement = true;
					}
				} else {
					curLineSize.U += childSize.U;

					curLineSize.V = Math.Max(childSize.V, curLineSize.V);
					hasLineElement = true;
				}

				// Counts the child into the current line, including the one that just opened it,
				// so childNum is 1 right after a wrap.
				childNum++;

			}

			// The last line has no trailing gap, so it is counted as is.
			panelSize.U = Math.Max(curLineSize.U, panelSize.U);
			panelSize.V += curLineSize.V;

			return new Size(panelSize.Width, panelSize.Height);
		}

		/// <summary>
		/// Places children with the same wrapping walk as MeasureOverride, so lines break at the
		/// same children given the same size. Each finished line goes to arrangeLine as a range of
		/// child indexes, and the full constraint is returned as the panel's size.
		/// </summary>
		protected override Size ArrangeOverride(Size constraint) {
			var blockMargin = Math.Max(0, BlockMargin);
			var firstInLine = 0;
			var accumulatedV = 0.0;
			var sizeContext = this.GetSizes(constraint);
			// Slot length along U taken from the item size on the line axis; only used when
			// useItemU is true.
			var itemU = this.Orientation == Orientation.Horizontal ? sizeContext.itemWidth : sizeContext.itemHeight;
			var curLineSize = new UVSize(this.Orientation);
			var uvConstraint = new UVSize(this.Orientation, constraint.Width, constraint.Height);
			// Only the item size on the line axis matters here, because arrangeLine fills the
			// cross axis with the line's thickness.
			bool useItemU = !UseDesiredSize && (this.Orientation == Orientation.Horizontal ? sizeContext.itemWidthSet : sizeContext.itemHeightSet);
			var children = InternalChildren;
			var childNum = 0;
			var hasLineElement = false;

			for (int i = 0, count = children.Count; i < count; i++) {
				UIElement child = children[i];

				if (!IsValidChild(child)) {
					continue;
				}

				if (child.DesiredSize.Width == 0 || child.DesiredSize.Height == 0) {
					continue;
				}

				var childSize = new UVSize(
					this.Orientation,
					(sizeContext.itemWidthSet && !UseDesiredSize) ? sizeContext.itemWidth : child.DesiredSize.Width,
					(sizeContext.itemHeightSet && !UseDesiredSize) ? sizeContext.itemHeight : child.DesiredSize.Height
				);

				var innerMargin = CalcInnerMargin(child);

				if (hasLineElement) {
					curLineSize.U += innerMargin;
				}

				if (childNum == MaxColumns || DoubleUtil.GreaterThan(curLineSize.U + childSize.U, uvConstraint.U)) { //start a new row

					childNum = 0;

					//arrange the current row
					arrangeLine(accumulatedV, curLineSize.V, firstInLine, i, useItemU, itemU);
					// Move V past the finished line and the gap to the next one.
					accumulatedV += curLineSize.V + blockMargin;
					curLineSize = childSize;

					if (DoubleUtil.GreaterThan(childSize.U, uvConstraint.U)) { //UV bigger than UVContstraint, also arrange the new row out

						// The oversize child is laid out alone at once, as the range i to i + 1.
						arrangeLine(accumulatedV, childSize.V, i, i + 1, useItemU, itemU);
						accumulatedV += childSize.V + blockMargin;
						curLineSize = new UVSize(Orientation);
						hasLineElement = false;
					} else {
						hasLineElement = true;
					}

					// The next line starts at this child if it opened a normal line, or after it
					// if it was placed alone.
					firstInLine = hasLineElement ? i : i + 1;
				} else { //continue to accumulate a row
					curLineSize.U += childSize.U;
					curLineSize.V = Math.Max(childSize.V, curLineSize.V);

					hasLineElement = true;
				}

				childNum++;
			}

			//arrange the remaining items
			if (firstInLine < children.Count) {
				// Children after the last wrap form the final line up to Count; arrangeLine skips
				// collapsed and zero-size children in that range.
				arrangeLine(accumulatedV, curLineSize.V, firstInLine, children.Count, useItemU, itemU);
			}

			return constraint;
		}

		/// <summary>
		/// Resolves the item size for one pass from ItemWidth, ItemHeight, MaxColumns, Mode and the
		/// given viewport; a NaN property comes back marked as not set.
		/// </summary>
		private ItemSizeContext GetSizes(Size viewport) {
			ItemSizeContext context = new ItemSizeContext();

			context.itemWidth = ItemWidth;
			context.itemHeight = ItemHeight;
			context.itemWidthSet = !Double.IsNaN(context.itemWidth);
			context.itemHeightSet = !Double.IsNaN(context.itemHeight);

			// A fixed item width never exceeds the viewport width.
			if (context.itemWidthSet) {
				context.itemWidth = Math.Min(viewport.Width, context.itemWidth);
			}

			// Get max columns count
			int maxColumns = MaxColumns;
			// Only children that are not null or collapsed count, so with fewer of them than
			// MaxColumns the column limit drops to that count.
			int validColumnsCount = InternalChildren.OfType<UIElement>().Where(IsValidChild).Count();

			maxColumns = Math.Min(maxColumns, validColumnsCount);

			// Stretching needs a set, positive item width, a finite viewport and at least one
			// counted child. Because the item width was already capped at the viewport width, the
			// division below yields at least one column.
			if (Mode.HasFlag(SpacedWrapPanelMode.Adaptive) && context.itemWidthSet && maxColumns < int.MaxValue && maxColumns > 0
				&& !Double.IsInfinity(viewport.Width) && context.itemWidth > 0) {
				var widthAvailable = viewport.Width;
				var itemWidth = Math.Min(viewport.Width, context.itemWidth);

				// Example: viewport 500, ItemWidth 120, MaxColumns 3 and five children: 500 / 120
				// truncates to 4, then it is capped to 3 columns.
				var futureColumnsCount = (int) (widthAvailable / itemWidth);

				futureColumnsCount = Math.Min(futureColumnsCount, maxColumns);

				context.itemWidth = widthAvailable / futureColumnsCount;

				if (futureColumnsCount > 1) {
					// With InnerMargin 10 in that example each item gets (500 - 10 * 2) / 3 = 160,
					// so three items and two gaps fill 500 exactly.
					context.itemWidth = Math.Max(0, (viewport.Width - InnerMargin * (futureColumnsCount - 1)) / futureColumnsCount);
				}

				context.itemWidthSet = true;
			}

			return context;
		}

		/// <summary>
		/// Pairs a size's length along the line (U) with its thickness across lines (V): for
		/// Horizontal, U is width and V is height; for Vertical, the reverse.
		/// </summary>
		private struct UVSize {
			internal double U;
			internal double V;
			private Orientation _orientation;

			internal UVSize(Orientation orientation, double width, double height) {
				U = V = 0d;
				this._orientation = orientation;
				Width = width;
				Height = height;
			}

			internal UVSize(Orientation orientation) {
				U = V = 0d;
				this._orientation = orientation;
			}

			internal double Width {
				get { return (this._orientation == Orientation.Horizontal ? U : V); }
				set { if (this._orientation == Orientation.Horizontal) U = value; else V = value; }
			}

			internal double Height {
				get { return (this._orientation == Orientation.Horizontal ? V : U); }
				set { if (this._orientation == Orientation.Horizontal) V = value; else U = value; }
			}
		}

		/// <summary>
		/// Arranges children with indexes from start to end - 1 as one line at offset v. Each child
		/// fills the full line thickness lineV, and u advances by the child's slot length plus the
		/// next child's gap.
		/// </summary>
		private void arrangeLine(double v, double lineV, int start, int end, bool useItemU, double itemU) {
			double u = 0;
			bool hasLineElement = false;
			bool isHorizontal = (this.Orientation == Orientation.Horizontal);
			var children = InternalChildren;

			for (int i = start; i < end; i++) {
				UIElement child = children[i];
				if (!IsValidChild(child)) {
					continue;
				}

				if (child.DesiredSize.Width == 0 || child.DesiredSize.Height == 0) {
					continue;
				}

				double innerMargin = CalcInnerMargin(child);
				var childSize = new UVSize(Orientation, child.DesiredSize.Width, child.DesiredSize.Height);

				// The slot length is the set item size on the line axis, or else the child's
				// desired length.
				double layoutSlotU = useItemU ? itemU : childSize.U;

				if (hasLineElement) {
					u += innerMargin;
				}

				// X and Y swap between u and v depending on orientation, and so do width and
				// height.
				child.Arrange(new Rect(
					isHorizontal ? u : v,
					isHorizontal ? v : u,
					isHorizontal ? layoutSlotU : lineV,
					isHorizontal ? lineV : layoutSlotU
				));

				u += layoutSlotU;
				hasLineElement = true;
			}
		}

		/// <summary>
		/// Only null and Collapsed children are left out of layout and of the column count.
		/// </summary>
		private bool IsValidChild(UIElement child) {
			if (child == null || child.Visibility == Visibility.Collapsed) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the gap to put before the element: its ElementInnerMargin if set, otherwise
		/// InnerMargin clamped at 0. The value is then passed through the measure of a temporary
		/// WrapPanel of that width, using this panel's UseLayoutRounding, and that panel's desired
		/// width is returned.
		/// </summary>
		private double CalcInnerMargin(UIElement element) {
			double innerMargin = Math.Max(0, InnerMargin);
			var overrideInnerMargin = GetElementInnerMargin(element);

			// Set to Element inner margin if set
			if (overrideInnerMargin.HasValue) {
				innerMargin = overrideInnerMargin.Value;
			}

			// Generate a temporary UIElement for the purposed of its desired width calculation
			var dt = new WrapPanel {
				UseLayoutRounding = UseLayoutRounding,
				Width = innerMargin
			};

			dt.Measure(new Size(innerMargin, innerMargin));
			innerMargin = dt.DesiredSize.Width;

			return innerMargin;
		}

		/// <summary>
		/// Per-pass result of GetSizes; the Set flags say whether the matching width or height
		/// applies.
		/// </summary>
		private class ItemSizeContext {
			public double itemWidth;
			public double itemHeight;
			public bool itemWidthSet;
			public bool itemHeightSet;
		}
	}
}
