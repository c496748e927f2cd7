/*
 * Runs the program under Mono as a child process with its own HOME folder, sends it typed lines on
 * standard input and collects both of its output streams into one shared buffer. Type sends
 * commands. WaitFor blocks on the buffer until a text appears after the previous match. Show and
 * ShowWhenLoaded combine the two to capture one printed window. The buffer doubles as its own
 * lock, and the reading callback pulses it on each line so that waiting callers wake up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit.Sdk;

namespace MsgViewer.Tests
{
	/// <summary>
	/// The program as the README starts it, on Mono with its own HOME, driven by typed lines.
	/// </summary>
	sealed class App : IDisposable
	{
		// Every folder a test makes is under Root, which goes when the tests end.
		static readonly string Root = Path.Combine(Path.GetTempPath(), "msgviewer-" + Path.GetRandomFileName());
		/// <summary>
		/// The child's HOME; the tests look for Desktop, the log folder and the config folder under
		/// it.
		/// </summary>
		public readonly string Home;
		readonly Process process;
		readonly StringBuilder output = new StringBuilder();
		/// <summary>
		/// Index in output where the next WaitFor starts searching; it only moves forward, so a
		/// printed text is matched at most once.
		/// </summary>
		int mark;

		static App()
		{
			AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(Root, true); };
		}

		public App(string home = null, string appearance = null)
		{
			Home = home ?? NewFolder();
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MsgViewer.exe") + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			info.EnvironmentVariables["HOME"] = Home;
			// Dropped from the inherited environment so the window keeps default colours unless a
			// test passes an appearance.
			info.EnvironmentVariables.Remove("AppleInterfaceStyle");
			if (appearance != null)
			{
				info.EnvironmentVariables["AppleInterfaceStyle"] = appearance;
			}
			process = Process.Start(info);
			DataReceivedEventHandler received = delegate (object sender, DataReceivedEventArgs e)
			{
				lock (output)
				{
					// A null line marks the end of a stream and is kept as a visible marker;
					// stdout and stderr share this buffer, so their lines may interleave in either
					// order.
					output.AppendLine(e.Data ?? "(end of output)");
					Monitor.PulseAll(output);
				}
			};
			process.OutputDataReceived += received;
			process.ErrorDataReceived += received;
			// Asynchronous reading starts only after both handlers are attached, so no early line
			// is lost.
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		public string Desktop
		{
			get { return Path.Combine(Home, "Desktop"); }
		}

		public string LogFolder
		{
			get { return Path.Combine(Desktop, "TalsaTix", Constants.PRODUCTNAMEDIR); }
		}

		public static string NewFolder()
		{
			string path = Path.Combine(Root, Path.GetRandomFileName());
			Directory.CreateDirectory(path);
			return path;
		}

		public static string Csv(string path, int records)
		{
			StringBuilder text = new StringBuilder("id,name\n");
			// Starting at 1 makes records count the header too: records 10 writes the header and
			// rows 1 to 9, ten lines in all, which the tree shows as (10).
			for (int i = 1; i < records; i++)
			{
				text.Append(i + ",name" + i + "\n");
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text.ToString());
			return path;
		}

		public void Type(params string[] lines)
		{
			foreach (string line in lines)
			{
				process.StandardInput.WriteLine(line);
			}
			process.StandardInput.Flush();
		}

		// Returns what was printed from the last wait up to and including text.
		public string WaitFor(string text)
		{
			// One deadline covers the whole wait, however many unrelated lines wake it early.
			DateTime deadline = DateTime.Now.AddSeconds(60);
			lock (output)
			{
				int index;
				while ((index = output.ToString().IndexOf(text, mark, StringComparison.Ordinal)) < 0)
				{
					TimeSpan left = deadline - DateTime.Now;
					// Monitor.Wait releases the lock while waiting and returns false once the time
					// left runs out with no pulse.
					if (left <= TimeSpan.Zero || !Monitor.Wait(output, left))
					{
						throw new XunitException("\"" + text + "\" was not printed. The output was:\n" + output.ToString(mark, output.Length - mark));
					}
				}
				// Example: mark 5 and a 4-character text found at 20 return the characters from 5
				// through 23 and move mark to 24.
				string seen = output.ToString(mark, index + text.Length - mark);
				mark = index + text.Length;
				return seen;
			}
		}

		// The window as the typed command show prints it.
		public string Show()
		{
			Type("show");
			string seen = WaitFor("(end of window)");
			// Keeps only the last window print, dropping earlier output such as alerts.
			return seen.Substring(seen.LastIndexOf("Window \"", StringComparison.Ordinal));
		}

		// Waits until the background folder scan has put its rows in the tree.
		public string ShowWhenLoaded()
		{
			string window;
			// Reprints until no row reads Loading...; each print may wait up to a minute on its
			// own.
			while ((window = Show()).Contains("Loading..."))
			{
			}
			return window;
		}

		public bool Exited()
		{
			// False when the program is still running after 60 seconds.
			return process.WaitForExit(60000);
		}

		public void Dispose()
		{
			if (!process.HasExited)
			{
				process.Kill();
			}
		}
	}
}
