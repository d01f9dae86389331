/*
 * Tracks which items of a collection are expanded. When tree mode is on, it also keeps a flat
 * TreeNodes list holding the visible nodes in display order. The generic operator holds the
 * expanded extensions and their source items in two parallel lists. It reports changes through a
 * callback and the Expanded and Deexpanded events, and keeps the expandable property descriptor's
 * stored flag in step. Expanding a node inserts its children, and the rows of any expanded
 * descendants, after it in TreeNodes; collapsing removes every descendant row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    abstract class ExpandableOperator
    {
        public ExpandableOperator(ObjectExtensionCollection collection)
        {
            this.TreeNodes = new TreeNodeCollection(collection);
        }

        public TreeNodeCollection TreeNodes { get; private set; }

        public bool AutoExpandFirstItem { get; set; }

        public bool GenerateTreeNodes { get; set; }

        public abstract bool HasExpandedItems { get; }

        public abstract IEnumerable ExpandedObjects { get; }

        public event SelectionEvent Expanded;
        public event SelectionEvent Deexpanded;

        public abstract bool GetState(object item);

        public abstract void SetState(object item, bool state);

        public abstract void SetState(object item, bool state, bool delegateToDescriptor);

        public abstract void SetState(IList expandItems, IList deexpandItems);

        public abstract void InitExpanded(IObjectExtension item);

        internal virtual void Reset()
        {
        }

        /// <summary>
        /// Does the same tree update as collapsing, but raises no Deexpanded event and leaves the
        /// expanded set unchanged.
        /// </summary>
        internal void TreeCollapse(object item)
        {
            if (!GenerateTreeNodes)
            {
                return;
            }

            ClearChildren(item as IObjectExtension);
        }

        internal void TreeExpand(object item)
        {
            if (!GenerateTreeNodes)
            {
                return;
            }

            PopulateChildren(item as IObjectExtension);
        }

        /// <summary>
        /// Subscribers run before the children are populated, so a handler still sees TreeNodes
        /// without the new child rows.
        /// </summary>
        protected void RaiseExpanded(object item)
        {
            if (null != Expanded)
            {
                Expanded(this, item);
            }

            if (!GenerateTreeNodes)
            {
                return;
            }

            PopulateChildren(item as IObjectExtension);
        }

        protected void RaiseDeexpanded(object item)
        {
            if (null != Deexpanded)
            {
                Deexpanded(this, item);
            }

            if (!GenerateTreeNodes)
            {
                return;
            }

            ClearChildren(item as IObjectExtension);
        }

        private void PopulateChildren(IObjectExtension extension)
        {
            if (null == extension)
            {
                return;
            }

            // Materialised once because the children are walked twice below.
            var children = extension.GetChildren().ToList();
            // All direct children are inserted before any grandchildren, each at the parent's row
            // + 1 + its collection index, because levelIndex is false. TreeNodeAdded skips a child
            // whose parent is collapsed, so the recursion below adds rows only under expanded
            // descendants.
            foreach (var c in children)
            {
                var collection = c.GetCollection();
                TreeNodeAdded(collection?.Parent, c, collection, false);
            }

            foreach (var c in children)
            {
                PopulateChildren(c);
            }
        }

        private void ClearChildren(IObjectExtension extension)
        {
            if (null == extension)
            {
                return;
            }

            // Every descendant row is removed, whether or not that descendant is itself expanded;
            // the expanded state of descendants in the operator is left as it was.
            foreach (var c in extension.GetChildren().ToList())
            {
                var collection = c.GetCollection();
                TreeNodeRemoved(collection?.Parent, c, collection);
                ClearChildren(c);
            }
        }

        internal void TreeNodeAdded(IObjectExtension parent, IObjectExtension item, ObjectExtensionCollection collection)
        {
            TreeNodeAdded(parent, item, collection, true);
        }

        /// <summary>
        /// Inserts item into TreeNodes at its display position. The first child goes directly after
        /// its parent; a later child goes after its previous sibling and all of that sibling's
        /// deeper rows. Nothing is inserted when tree mode is off, when the item or collection is
        /// null, when the item is already present, or when the parent is collapsed or not in
        /// TreeNodes.
        /// </summary>
        internal void TreeNodeAdded(IObjectExtension parent, IObjectExtension item, ObjectExtensionCollection collection, bool levelIndex)
        {
            if (!GenerateTreeNodes)
            {
                return;
            }

            if (null == item || null == collection)
            {
                return;
            }

            if (TreeNodes.Contains(item))
            {
                return;
            }

            // Children of a collapsed node are not shown, so nothing is inserted for them.
            if (parent != null && !GetState(parent))
            {
                return;
            }

            // Root items have no parent row and are positioned from index 0.
            int parentTreeIndex = parent != null ? TreeNodes.IndexOf(parent) : 0;
            if (parent != null && parentTreeIndex < 0)
            {
                return;
            }

            // The item's position within its own collection; this is the starting offset before
            // deeper rows are counted.
            int itemIndex = collection.IndexOf(item);

            // 计算本级别的新索引应该插入的位置
            if (levelIndex)
            {
                int parentTreeLevelStart = parentTreeIndex;
                bool firstItem = itemIndex == 0;
                IObjectExtension compareExtension = itemIndex > 0 ? collection[itemIndex - 1] : parent;
                int compareTreeLevelIndex = compareExtension != null ? TreeNodes.IndexOf(compareExtension) : 0;
                // Walks past the rows right after the previous sibling that are deeper than item's
                // TreeLevel, which are that sibling's visible descendants. It stops at the first
                // row at item's level or above.
                if (!firstItem)
                {
                    for (int index = compareTreeLevelIndex + 1; index < TreeNodes.Count; index++)
                    {
                        if (TreeNodes[index].TreeLevel <= item.TreeLevel)
                        {
                            break;
                        }

                        compareTreeLevelIndex++;
                    }
                }

                // Example: the parent is at row 2 (level 0), and its first child A is at row 3,
                // expanded, with level-2 rows at 4 and 5. Adding B (collection index 1, level 1):
                // the loop moves compareTreeLevelIndex from 3 to 5, and subtracting 2 gives 3. The
                // Skip(2).Take(4) window holds rows 4 and 5, deeper than level 1, so itemIndex
                // becomes 1 + 2 = 3. With parentTreeIndex raised to 3 below, B is inserted at row
                // 6.
                compareTreeLevelIndex -= parentTreeLevelStart;
                if (compareTreeLevelIndex >= 0)
                {
                    // 计算索引的偏移量，如下node添加后，children的下一级别索引为3，需要偏移量3-3=0
                    // |-parent
                    // |-first-child
                    // |-children
                    // |-children
                    itemIndex += TreeNodes.Skip(parentTreeLevelStart).Take(compareTreeLevelIndex + 1).Where(n => n.TreeLevel > item.TreeLevel).Count();
                }
            }

            if (parent != null)
            {
                // A parent's children start right after the parent's own row; root items have no
                // row to step over.
                parentTreeIndex++;
            }

            TreeNodes.Insert(parentTreeIndex + itemIndex, item);
        }

        internal void TreeNodeRemoved(IObjectExtension parent, IObjectExtension item, ObjectExtensionCollection collection)
        {
            if (!GenerateTreeNodes)
            {
                return;
            }

            if (null == item || null == collection)
            {
                return;
            }

            // Items that are not shown are ignored, so ClearChildren can visit descendants that
            // were never inserted.
            if (!TreeNodes.Contains(item))
            {
                return;
            }

            TreeNodes.Remove(item);
        }
    }

    class ExpandableOperator<T> : ExpandableOperator
    {
        /// <summary>
        /// Parallel lists: each expanded extension and its source item are added and removed
        /// together. expandedItems is supplied by the creator of the operator, so that list object
        /// is shared with it.
        /// </summary>
        private IList<T> expandedItems;
        private IList<IObjectExtension> expandedObjects;
        private Action<ExpandableArgs<T>> notify;
        /// <summary>
        /// Created once over the two live lists and passed to every notify call.
        /// </summary>
        private ExpandableArgs<T> expandableArgs;

        public ExpandableOperator(ObjectExtensionCollection collection, IList<T> expandedItems, Action<ExpandableArgs<T>> notify)
            : base(collection)
        {
            this.expandedItems = expandedItems;
            this.expandedObjects = new List<IObjectExtension>();
            this.expandableArgs = new ExpandableArgs<T>(this.expandedItems, this.expandedObjects);
            this.notify = notify;
        }

        public Func<T, bool> ExpandPredicate { get; set; }

        public IList<T> ExpandedItems { get { return this.expandedItems; } }

        public override IEnumerable ExpandedObjects
        {
            get { return this.expandedObjects; }
        }

        public virtual IEnumerable<IObjectExtension> ExpandedExtendedItems
        {
            get { return this.expandedObjects; }
        }

        public override bool HasExpandedItems { get { return this.expandedItems.Count > 0; } }

        /// <summary>
        /// Called when an item is initialised. If AutoExpandFirstItem is set and nothing is
        /// expanded yet, the item is expanded. Separately, an item matching ExpandPredicate is
        /// expanded as well; when both apply, the second ExpandItem adds nothing because the item
        /// is already in the set.
        /// </summary>
        public override void InitExpanded(IObjectExtension item)
        {
            if (null == item)
            {
                return;
            }

            IObjectExtension obj = item;

            if (!HasExpandedItems && AutoExpandFirstItem)
            {
                ExpandItem(obj, true, true, true);
            }

            if (null != ExpandPredicate && ExpandPredicate((T)obj.GetSourceItem()))
            {
                ExpandItem(obj, true, true, true);
            }
        }

        public override bool GetState(object item)
        {
            if (null == item)
            {
                return false;
            }

            // Membership is tested on the extension object, not on its source item.
            return this.expandedObjects.Contains<object>(item);
        }

        public override void SetState(object item, bool state)
        {
            if (null == item)
            {
                return;
            }

            // delegateToDescriptor is false because this overload is the one the expandable
            // descriptor itself calls after storing its own flag.
            SetState(item, state, false);
        }

        public override void SetState(object item, bool state, bool delegateToDescriptor)
        {
            if (null == item)
            {
                return;
            }

            IObjectExtension obj = (IObjectExtension)item;
            if (state)
            {
                ExpandItem(obj, true, true, delegateToDescriptor);
            }
            else
            {
                DeexpandItem(obj, true, true, delegateToDescriptor);
            }
        }

        /// <summary>
        /// Applies a batch of changes. ExpandItem and DeexpandItem still call notify for each item
        /// that actually changes, and one more notify follows at the end if anything changed. Each
        /// list element is cast to IObjectExtension. Null lists are skipped.
        /// </summary>
        public override void SetState(IList expandItems, IList deexpandItems)
        {
            var ret = false;
            if (null != expandItems)
            {
                foreach (IObjectExtension item in expandItems)
                {
                    if (ExpandItem(item, false, false, true))
                    {
                        ret = true;
                    }
                }
            }

            if (null != deexpandItems)
            {
                foreach (IObjectExtension item in deexpandItems)
                {
                    if (DeexpandItem(item, false, false, true))
                    {
                        ret = true;
                    }
                }
            }

            if (ret && null != notify)
            {
                notify(expandableArgs);
            }
        }

        /// <summary>
        /// Returns true only when the item was not expanded before. Notification and the Expanded
        /// event happen only in that case, but syncing the descriptor runs on every call.
        /// </summary>
        private bool ExpandItem(IObjectExtension item, bool raisenotify, bool raiseselected, bool delegateToDescriptor)
        {
            bool ret = false;
            if (!this.expandedObjects.Contains(item))
            {
                ret = true;

                this.expandedObjects.Add(item);
                this.expandedItems.Add((T)item.GetSourceItem());

                if (null != this.notify)
                {
                    this.notify(this.expandableArgs);
                }

                RaiseExpanded(item);
            }

            // Trace: with delegateToDescriptor true, the descriptor's SetExpanded stores true and
            // calls SetState(item, true) on this operator. That re-enters ExpandItem with
            // delegateToDescriptor false, and because the item is already in expandedObjects, the
            // call returns false without notifying again.
            if (delegateToDescriptor)
            {
                var descriptor = (IObjectExtensionDescriptorInternal)item.GetDescriptor();
                // The IsExpanded check skips the write when the stored flag already matches the
                // new state.
                if (null != descriptor.ExpandablePropertyDescriptor && !descriptor.ExpandablePropertyDescriptor.IsExpanded(item))
                {
                    descriptor.ExpandablePropertyDescriptor.SetExpanded(item, true);
                }
            }

            return ret;
        }

        private bool DeexpandItem(IObjectExtension item, bool raisenotify, bool raiseselected, bool delegateToDescriptor)
        {
            bool ret = false;
            if (this.expandedObjects.Contains(item))
            {
                ret = true;

                this.expandedObjects.Remove(item);
                this.expandedItems.Remove((T)item.GetSourceItem());

                if (null != this.notify)
                {
                    this.notify(this.expandableArgs);
                }

                RaiseDeexpanded(item);
            }

            // Mirror of the expand case: the descriptor is written only while its stored flag
            // still reads true.
            if (delegateToDescriptor)
            {
                var descriptor = (IObjectExtensionDescriptorInternal)item.GetDescriptor();
                if (null != descriptor.ExpandablePropertyDescriptor && descriptor.ExpandablePropertyDescriptor.IsExpanded(item))
                {
                    descriptor.ExpandablePropertyDescriptor.SetExpanded(item, false);
                }
            }

            return ret;
        }

        internal override void Reset()
        {
            base.Reset();

            this.expandedItems.Clear();
        }
    }
}
