/*
 * Builds a new text field for each progress-table cell: it reads the row from the shared data
 * source's list and picks which field to show by the column's identifier.
 */
using System;
using AppKit;

namespace MsgViewer
{
	/// <summary>
	/// A text cell for each of the progress table's five columns, found by the column's identifier.
	/// </summary>
	public class Tab22TableDelegate : NSTableViewDelegate
	{
		Tab22TableDataSource DataSource;

		public Tab22TableDelegate(Tab22TableDataSource dataSource)
		{
			DataSource = dataSource;
		}

		public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
		{
			Tab22Table item = DataSource.Tab22TableList[(int)row];
			NSTextField view = new NSTextField();

			// An identifier that matches none of the five cases leaves the field empty, so the
			// storyboard's column identifiers must be spelled exactly as these.
			switch (tableColumn.Identifier)
			{
				case "File":
					view.StringValue = item.FileName;
					break;
				case "Total Rows":
					view.StringValue = item.TotalRows;
					break;
				case "Rows per File":
					view.StringValue = item.RowsPerFile;
					break;
				case "Split Files":
					view.StringValue = item.SplitFiles;
					break;
				case "Status":
					view.StringValue = item.Status;
					break;
			}

			return view;
		}
	}
}
