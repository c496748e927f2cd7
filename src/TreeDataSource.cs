using System;
using Foundation;
using AppKit;

namespace MsgViewer
{
	/// <summary>
	/// The outline's single top row is the root node; each node's rows are its NodeList.
	/// </summary>
	public class TreeDataSource : NSOutlineViewDataSource
	{
		public Node Root;

		public TreeDataSource(Node root)
		{
			Root = root;
		}

		public override nint GetChildrenCount(NSOutlineView outlineView, NSObject item)
		{
			if (item == null)
			{
				return 1;
			}
			return ((Node)item).NodeList.Count;
		}

		public override NSObject GetChild(NSOutlineView outlineView, nint childIndex, NSObject item)
		{
			if (item == null)
			{
				return Root;
			}
			return ((Node)item).NodeList[(int)childIndex];
		}

		public override bool ItemExpandable(NSOutlineView outlineView, NSObject item)
		{
			return ((Node)item).HasChildren;
		}
	}
}
