using System;

namespace MsgViewer
{
	/// <summary>
	/// One row of the progress table: a file and how its split is going.
	/// </summary>
	public class Tab22Table
	{
		public string FileName;
		public string TotalRows;
		public string RowsPerFile;
		public string SplitFiles;
		public string Status;

		public Tab22Table(string fileName, string totalRows, string rowsPerFile, string splitFiles, string status)
		{
			FileName = fileName;
			TotalRows = totalRows;
			RowsPerFile = rowsPerFile;
			SplitFiles = splitFiles;
			Status = status;
		}
	}
}
