/*
 * Flattens the items of a tree. Each iterator walks the owner's Nodes, skips any node that is not
 * a FilterableTreeNode, and yields every item from that child's own query before moving on. The
 * three iterators share one state machine and differ only in the child method they call:
 * QuerySecondary, Query or QueryFiltered. Any Excluded bit in the filter yields nothing; if every
 * Reverse bit is set, children are visited by index from last to first, otherwise in collection
 * order. The filter is passed unchanged to each child query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class TreeItemSource : TreeItemBase
{
	private sealed partial class QuerySecondaryIterator : IEnumerable<IShape>, IEnumerator<IShape>, IEnumerable, IEnumerator, IDisposable
	{
		private IShape current;

		/// <summary>
		/// States: 0 not started, -1 running or done, 1 inside a child's items in reverse mode, 2
		/// paused after a reverse yield, 3 walking nodes forward, 4 inside a child's items in
		/// forward mode, 5 paused after a forward yield.
		/// </summary>
		private int state;

		private int initialThreadId;

		public TreeItemSource owner;

		public ItemFilter filter;

		/// <summary>
		/// This is the position for reverse mode, and owner.Nodes is read at this index on each
		/// step rather than from a snapshot.
		/// </summary>
		private int index;

		private FilterableTreeNode child;

		private IShape childItem;

		private TreeNode node;

		private FilterableTreeNode nodeChild;

		private IShape nodeItem;

		private IEnumerator<IShape> childItems;

		private IEnumerator nodes;

		private IEnumerator<IShape> nodeItems;

		[DebuggerHidden]
		public QuerySecondaryIterator(int initialState)
		{
			state = initialState;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			bool handled = false;
			try
			{
				bool resuming;
				switch (state)
				{
				case 0:
					state = -1;
					// Any single Excluded bit ends the sequence at once, before Nodes is touched.
					if ((filter & ItemFilter.Excluded) != 0)
					{
						handled = true;
						return false;
					}
					resuming = false;
					// Reverse mode needs all Reverse bits, while exclusion needs any one Excluded
					// bit.
					if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
					{
						// With Nodes.Count 3, the index starts at 2 and visits 2, 1, 0; with an
						// empty collection it starts at -1 and the loop below never runs, so the
						// sequence is empty.
						index = owner.Nodes.Count - 1;
					}
					else
					{
						nodes = owner.Nodes.GetEnumerator();
						state = 3;
					}
					break;
				case 2:
					state = 1;
					// Resuming after a yield skips fetching a child, so the same child enumerator
					// is advanced again.
					resuming = true;
					break;
				case 5:
					state = 4;
					resuming = true;
					break;
				default:
					handled = true;
					return false;
				}
				if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
				{
					for (; index >= 0; index--)
					{
						if (!resuming)
						{
							// Nodes is indexed afresh here, so if nodes are added or removed
							// between yields, the rest of the walk follows their new positions.
							child = owner.Nodes[index] as FilterableTreeNode;
							if (child == null)
							{
								continue;
							}
							childItems = child.QuerySecondary(filter).GetEnumerator();
							state = 1;
						}
						resuming = false;
						if (childItems.MoveNext())
						{
							childItem = childItems.Current;
							current = childItem;
							state = 2;
							handled = true;
							return true;
						}
						// This child is exhausted, so its enumerator is released before the index
						// moves down to the previous child.
						ReleaseChildItems();
					}
				}
				else
				{
					// When resuming, the short-circuit keeps nodes from advancing, so the current
					// node's items continue.
					while (resuming || nodes.MoveNext())
					{
						if (!resuming)
						{
							// The cast assumes every element of Nodes is a TreeNode; the as-test
							// then drops those that are not FilterableTreeNode.
							node = (TreeNode)nodes.Current;
							nodeChild = node as FilterableTreeNode;
							if (nodeChild == null)
							{
								continue;
							}
							nodeItems = nodeChild.QuerySecondary(filter).GetEnumerator();
							state = 4;
						}
						resuming = false;
						if (nodeItems.MoveNext())
						{
							nodeItem = nodeItems.Current;
							current = nodeItem;
							state = 5;
							handled = true;
							return true;
						}
						ReleaseNodeItems();
					}
					// Once all nodes are visited, the node enumerator is released before the end
					// is reported.
					ReleaseNodes();
				}
				handled = true;
				return false;
			}
			finally
			{
				// This is reached only when a child query or enumerator throws, so Dispose runs
				// before the exception leaves MoveNext.
				if (!handled)
				{
					((IDisposable)this).Dispose();
				}
			}
		}
	}

	private sealed partial class ExpandedItemIterator : IEnumerable<IShape>, IEnumerator<IShape>, IEnumerable, IEnumerator, IDisposable
	{
		private IShape current;

		private int state;

		private int initialThreadId;

		public TreeItemSource owner;

		public ItemFilter filter;

		private int index;

		private FilterableTreeNode child;

		private IShape childItem;

		private TreeNode node;

		private FilterableTreeNode nodeChild;

		private IShape nodeItem;

		private IEnumerator<IShape> childItems;

		private IEnumerator nodes;

		private IEnumerator<IShape> nodeItems;

		[DebuggerHidden]
		public ExpandedItemIterator(int initialState)
		{
			state = initialState;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			bool handled = false;
			try
			{
				bool resuming;
				switch (state)
				{
				case 0:
					state = -1;
					if ((filter & ItemFilter.Excluded) != 0)
					{
						handled = true;
						return false;
					}
					resuming = false;
					if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
					{
						index = owner.Nodes.Count - 1;
					}
					else
					{
						nodes = owner.Nodes.GetEnumerator();
						state = 3;
					}
					break;
				case 2:
					state = 1;
					resuming = true;
					break;
				case 5:
					state = 4;
					resuming = true;
					break;
				default:
					handled = true;
					return false;
				}
				if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
				{
					for (; index >= 0; index--)
					{
						if (!resuming)
						{
							child = owner.Nodes[index] as FilterableTreeNode;
							if (child == null)
							{
								continue;
							}
							// This is the same walk as QuerySecondaryIterator, except that each
							// child contributes the items of its Query call.
							childItems = child.Query(filter).GetEnumerator();
							state = 1;
						}
						resuming = false;
						if (childItems.MoveNext())
						{
							childItem = childItems.Current;
							current = childItem;
							state = 2;
							handled = true;
							return true;
						}
						ReleaseChildItems();
					}
				}
				else
				{
					while (resuming || nodes.MoveNext())
					{
						if (!resuming)
						{
							node = (TreeNode)nodes.Current;
							nodeChild = node as FilterableTreeNode;
							if (nodeChild == null)
							{
								continue;
							}
							nodeItems = nodeChild.Query(filter).GetEnumerator();
							state = 4;
						}
						resuming = false;
						if (nodeItems.MoveNext())
						{
							nodeItem = nodeItems.Current;
							current = nodeItem;
							state = 5;
							handled = true;
							return true;
						}
						ReleaseNodeItems();
					}
					ReleaseNodes();
				}
				handled = true;
				return false;
			}
			finally
			{
				if (!handled)
				{
					((IDisposable)this).Dispose();
				}
			}
		}
	}

	private sealed partial class QueryTertiaryIterator : IEnumerable<IShape>, IEnumerator<IShape>, IEnumerable, IEnumerator, IDisposable
	{
		private IShape current;

		private int state;

		private int initialThreadId;

		public TreeItemSource owner;

		public ItemFilter filter;

		private int index;

		private FilterableTreeNode child;

		private IShape childItem;

		private TreeNode node;

		private FilterableTreeNode nodeChild;

		private IShape nodeItem;

		private IEnumerator<IShape> childItems;

		private IEnumerator nodes;

		private IEnumerator<IShape> nodeItems;

		[DebuggerHidden]
		public QueryTertiaryIterator(int initialState)
		{
			state = initialState;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			bool handled = false;
			try
			{
				bool resuming;
				switch (state)
				{
				case 0:
					state = -1;
					if ((filter & ItemFilter.Excluded) != 0)
					{
						handled = true;
						return false;
					}
					resuming = false;
					if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
					{
						index = owner.Nodes.Count - 1;
					}
					else
					{
						nodes = owner.Nodes.GetEnumerator();
						state = 3;
					}
					break;
				case 2:
					state = 1;
					resuming = true;
					break;
				case 5:
					state = 4;
					resuming = true;
					break;
				default:
					handled = true;
					return false;
				}
				if ((filter & ItemFilter.Reverse) == ItemFilter.Reverse)
				{
					for (; index >= 0; index--)
					{
						if (!resuming)
						{
							child = owner.Nodes[index] as FilterableTreeNode;
							if (child == null)
							{
								continue;
							}
							// This is the same walk again, drawing each child's items from
							// QueryFiltered.
							childItems = child.QueryFiltered(filter).GetEnumerator();
							state = 1;
						}
						resuming = false;
						if (childItems.MoveNext())
						{
							childItem = childItems.Current;
							current = childItem;
							state = 2;
							handled = true;
							return true;
						}
						ReleaseChildItems();
					}
				}
				else
				{
					while (resuming || nodes.MoveNext())
					{
						if (!resuming)
						{
							node = (TreeNode)nodes.Current;
							nodeChild = node as FilterableTreeNode;
							if (nodeChild == null)
							{
								continue;
							}
							nodeItems = nodeChild.QueryFiltered(filter).GetEnumerator();
							state = 4;
						}
						resuming = false;
						if (nodeItems.MoveNext())
						{
							nodeItem = nodeItems.Current;
							current = nodeItem;
							state = 5;
							handled = true;
							return true;
						}
						ReleaseNodeItems();
					}
					ReleaseNodes();
				}
				handled = true;
				return false;
			}
			finally
			{
				if (!handled)
				{
					((IDisposable)this).Dispose();
				}
			}
		}
	}
}
