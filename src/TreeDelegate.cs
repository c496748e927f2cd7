using System;
using Foundation;
using AppKit;

namespace MsgViewer
{
	/// <summary>
	/// Each row is a check box titled with its node's name. Checking a row checks everything under
	/// it, and only csv rows are marked ALLCHECKED, so a folder is never split itself. Every
	/// ancestor of a checked row becomes PARTIAL: GetSelectedItems walks through it and DeleteNodes
	/// leaves it in place.
	/// </summary>
	public class TreeDelegate : NSOutlineViewDelegate
	{
		TreeDataSource DataSource;

		public TreeDelegate(TreeDataSource dataSource)
		{
			DataSource = dataSource;
		}

		public override NSView GetView(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item)
		{
			Node node = (Node)item;
			NSButton button = new NSButton();
			button.SetButtonType(NSButtonType.Switch);
			button.AllowsMixedState = true;
			button.Title = node.Name;

			if (node.State == (int)Node.StateType.PROCESSED)
			{
				button.State = NSCellStateValue.On;
			}
			else if (node.State == (int)Node.StateType.PARTIAL)
			{
				button.State = NSCellStateValue.Mixed;
			}

			button.Activated += delegate
			{
				SetChecked(node, node.State != (int)Node.StateType.PROCESSED);

				Node parent = node;
				while (parent != DataSource.Root)
				{
					parent = parent.Parent;
					parent.State = (int)Node.StateType.NOTPROCESSED;

					if (Array.Exists(parent.leaf, child => child.State != (int)Node.StateType.NOTPROCESSED))
					{
						parent.State = (int)Node.StateType.PARTIAL;
					}
				}

				outlineView.ReloadData();
			};

			return button;
		}

		void SetChecked(Node node, bool check)
		{
			node.State = (int)(check ? Node.StateType.PROCESSED : Node.StateType.NOTPROCESSED);
			node.checkBoxFlag = (int)Node.CheckBoxState.UNCHECKED;

			if (check && node.Format == (int)Node.FormatType.CSV)
			{
				node.checkBoxFlag = (int)Node.CheckBoxState.ALLCHECKED;
			}

			foreach (Node child in node.leaf)
			{
				SetChecked(child, check);
			}
		}
	}
}
