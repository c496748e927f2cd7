using System;
using System.Collections.Generic;
using Foundation;

namespace MsgViewer
{
	/// <summary>
	/// One row of the file tree: the Desktop top row, a folder or a csv file. State and
	/// checkBoxFlag hold the row's check box (see TreeDelegate).
	/// </summary>
	public class Node : NSObject
	{
		public enum StateType
		{
			NOTPROCESSED,
			PROCESSED,
			// Not checked itself, with a checked row below it.
			PARTIAL,
		}

		public enum FormatType
		{
			DIR,
			CSV,
		}

		public enum CheckBoxState
		{
			UNCHECKED,
			ALLCHECKED,
		}

		public string Name;
		public string FullName;
		public string root;
		public string FileName;
		public int State;
		public int Format;
		public int RowCount;
		public int checkBoxFlag;
		public Node Parent;
		public List<Node> NodeList = new List<Node>();

		public Node(string name, string fullName, string root, string fileName, int state, int format, int rowCount)
		{
			Name = name;
			FullName = fullName;
			this.root = root;
			FileName = fileName;
			State = state;
			Format = format;
			RowCount = rowCount;
		}

		// A copy, so that a row may be removed from NodeList while its siblings are walked.
		public Node[] leaf
		{
			get { return NodeList.ToArray(); }
		}

		public bool HasChildren
		{
			get { return NodeList.Count > 0; }
		}
	}
}
