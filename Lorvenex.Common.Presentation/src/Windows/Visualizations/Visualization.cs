/*
 * Describes which visualization items apply to a data object and, optionally, to the data context
 * it appears in. CanVisualize checks the runtime types of Data and DataContext against the
 * registered type lists. GetVisualizations returns the fixed items followed by any that a subclass
 * creates. The generic subclasses register TData and TDataContext and cast the context values, so
 * derived classes can override typed hooks. Those hooks are sealed at each level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Windows.Visualizations
{
	public class Visualization : IVisualization
	{
		public List<IVisualizationItem> VisualizationItems { get; private set; }

		public List<Type> DataTypes { get; private set; }

		public List<Type> DataContextTypes { get; private set; }

		/// <summary>
		/// Order is stored here for callers but is not read anywhere in this class.
		/// </summary>
		public int Order { get; set; }

		public Visualization()
		{
			this.VisualizationItems = new List<IVisualizationItem>();
			this.DataTypes = new List<Type>();
			this.DataContextTypes = new List<Type>();
		}

		public IEnumerable<IVisualizationItem> GetVisualizations(VisualizationContext context)
		{
			// The fixed items always come before the created ones.
			return this.VisualizationItems.Concat(OnCreateVisualizationsInternal(context));
		}

		protected virtual IEnumerable<IVisualizationItem> OnCreateVisualizationsInternal(VisualizationContext context)
		{
			yield break;
		}

		public virtual bool CanVisualize(VisualizationContext context)
		{
			// An empty type list accepts any value, and a null context or null value skips its
			// check. For example, if DataTypes holds string and Data is the integer 5, none of the
			// types matches and the method returns false.
			if(context != null && context.DataContext != null && this.DataContextTypes.Any() && !this.DataContextTypes.Any(r => r.IsAssignableFrom(context.DataContext.GetType())))
			{
				return false;
			}

			if(context != null && context.Data != null && this.DataTypes.Any() && !this.DataTypes.Any(r => r.IsAssignableFrom(context.Data.GetType())))
			{
				return false;
			}

			// If both checks pass or are skipped, the visualization accepts the context.
			return true;
		}
	}

	public class Visualization<TData> : Visualization
	{
		public Visualization(params IVisualizationItem[] items)
		{
			// TData becomes the only entry in DataTypes, so CanVisualize rejects Data of any other
			// type before the cast in OnCreateVisualizationsInternal is reached.
			this.DataTypes.Add(typeof(TData));

			if(items != null)
			{
				this.VisualizationItems.AddRange(items);
			}
		}

		protected sealed override IEnumerable<IVisualizationItem> OnCreateVisualizationsInternal(VisualizationContext context)
		{
			// The cast happens when GetVisualizations is called, not when its result is
			// enumerated.
			return OnCreateVisualizations(context, (TData)context.Data);
		}

		protected virtual IEnumerable<IVisualizationItem> OnCreateVisualizations(VisualizationContext context, TData data)
		{
			yield break;
		}
	}

	public class Visualization<TDataContext, TData> : Visualization<TData>
	{
		public Visualization(params IVisualizationItem[] items)
			: base(items)
		{
			this.DataContextTypes.Add(typeof(TDataContext));
		}

		public sealed override bool CanVisualize(VisualizationContext context)
		{
			if(!base.CanVisualize(context))
			{
				return false;
			}

			// The base check runs first so these casts see only values of matching types; a null
			// value skips its check and reaches the cast as null.
			return CanVisualize((TDataContext)context.DataContext, (TData)context.Data);
		}

		protected virtual bool CanVisualize(TDataContext command, TData data)
		{
			return true;
		}

		protected sealed override IEnumerable<IVisualizationItem> OnCreateVisualizations(VisualizationContext context, TData data)
		{
			// This adds the cast DataContext so subclasses override only the two-argument typed
			// hook.
			return OnCreateVisualizations((TDataContext)context.DataContext, data);
		}

		protected virtual IEnumerable<IVisualizationItem> OnCreateVisualizations(TDataContext command, TData data)
		{
			yield break;
		}
	}
}
