/*
 * The progress table's row count is the size of Tab22TableList, which the delegate reads each row
 * from.
 */
using System;
using System.Collections.Generic;
using AppKit;

namespace MsgViewer
{
	public class Tab22TableDataSource : NSTableViewDataSource
	{
		public List<Tab22Table> Tab22TableList = new List<Tab22Table>();

		public override nint GetRowCount(NSTableView tableView)
		{
			return Tab22TableList.Count;
		}
	}
}
