using System;

namespace MsgViewer
{
	public static class Constants
	{
		public const string STANDARD_PRODUCTNAME = "CSV Splitter";
		public const string PRODUCTNAMEDEMO = "CSV Splitter (Trial)";
		public const string PRODUCTNAMEDIR = "CSVSplitter";
		public const string CONFIGFILE = "CSVSplitter.cfg";
		// The licence config's key is not part of this source; see Security.
		public const string ENC_DEC_KEY = "";
	}
}
