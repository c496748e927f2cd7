/*
 * Appends each line to SavingLog.txt or, prefixed with the local time, to ErrorLog.txt in one
 * Desktop folder; a single lock serializes the appends and any failure is swallowed.
 */
using System;
using System.IO;

namespace MsgViewer
{
	/// <summary>
	/// The saving log and the error log, in Desktop/TalsaTix/PRODUCTNAMEDIR. Writing never throws.
	/// </summary>
	public static class Log
	{
		static readonly object LogLock = new object();

		public static void WriteLog(string text)
		{
			Append("SavingLog.txt", text);
		}

		public static void WriteErrorLog(string text)
		{
			// There is no separator, so the culture-formatted time runs straight into the text.
			Append("ErrorLog.txt", DateTime.Now + text);
		}

		static void Append(string fileName, string text)
		{
			try
			{
				string folder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/TalsaTix/" + Constants.PRODUCTNAMEDIR;

				lock (LogLock)
				{
					Directory.CreateDirectory(folder);
					File.AppendAllText(folder + "/" + fileName, text + Environment.NewLine);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
