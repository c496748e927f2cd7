using System;

namespace MsgViewer
{
	/// <summary>
	/// The licence config's cipher is not part of this source. Decrypt always refuses, so a config
	/// file gives the "ErrorCode001" alert and the program runs as the trial.
	/// </summary>
	public static class Security
	{
		public static string Decrypt(string line, string key)
		{
			throw new NotSupportedException("The licence config cannot be read.");
		}
	}
}
