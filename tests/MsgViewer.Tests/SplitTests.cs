/*
 * Drives the splitter window through App's scripted input and checks the pieces it writes under a
 * run folder on the test Desktop. Split is the shared path: it adds files, checks a tree entry,
 * sets the row count, starts the split and waits for both end alerts. Run and Piece then find a
 * written piece by the source file's folder name. Other tests change options first, or send wrong
 * input, a stop or a log request, and check the window text and the files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace MsgViewer.Tests
{
	public class SplitTests
	{
		// Adds the files, checks them all, splits them into pieces of rows and answers the two alerts.
		static string Split(App app, string rows, params string[] files)
		{
			app.Type("AddFilesClick:");
			app.Type(files);
			// The empty entry closes the file input, and tree entry 0 is checked so that every
			// added file is split.
			app.Type("", "TreeOutlineView 0", "RowCount " + rows, "SplitButtonClick:");
			app.WaitFor("Alert: Conversion Complete");
			app.Type("1");
			app.WaitFor("Alert: Trial version");
			app.Type("");
			return app.Show();
		}

		// The run's timestamped folder, the only one on the Desktop beside the logs.
		static string Run(App app)
		{
			// Single throws unless exactly one other folder exists, so a test that writes nothing,
			// or writes two runs, fails here.
			return Directory.GetDirectories(app.Desktop).Single(path => !path.EndsWith("TalsaTix"));
		}

		static string Piece(App app, string folder, string name)
		{
			// Inside the run folder, pieces sit under a path named after the source file's folder,
			// such as "f/sub" for nested files.
			return File.ReadAllText(Path.Combine(Run(app), folder, name));
		}

		[Fact]
		public void SplitWritesPiecesOfNRowsWithTheHeaderCountedInTheFirst()
		{
			string data = App.NewFolder();
			string a = App.Csv(Path.Combine(data, "a.csv"), 10);
			string q = Path.Combine(data, "q.csv");
			File.WriteAllText(q, "id,text\n1,\"hello, world\"\n2,\"say \"\"hi\"\"\"\n3,\"two\nlines\"\n");

			using (App app = new App())
			{
				string window = Split(app, "4", a, q);

				Assert.Contains("TabView: Progress", window);
				// Each row reads path, records, rows per piece, pieces, state: a.csv has a header
				// and 9 records, so 10 lines at 4 per piece give 3 pieces.
				Assert.Contains("  " + a + " | 10 | 4 | 3 | Complete\n  " + q + " | 4 | 4 | 1 | Complete\n", window);
				Assert.Contains("ProgressStatusText: \"4 / 4\"", window);
				Assert.Contains("ProgressBar: 100", window);
				string folder = Path.GetFileName(data);
				// The header fills one of the 4 slots, so a1 holds only records 1 to 3, and a3
				// gets the last 2 lines.
				Assert.Equal("id,name\r\n1,name1\r\n2,name2\r\n3,name3\r\n", Piece(app, folder, "a1.csv"));
				Assert.Equal("4,name4\r\n5,name5\r\n6,name6\r\n7,name7\r\n", Piece(app, folder, "a2.csv"));
				Assert.Equal("8,name8\r\n9,name9\r\n", Piece(app, folder, "a3.csv"));
				// Quoted commas, doubled quotes and the newline inside quotes stay in one record,
				// and only record ends become CRLF.
				Assert.Equal("id,text\r\n1,\"hello, world\"\r\n2,\"say \"\"hi\"\"\"\r\n3,\"two\nlines\"\r\n", Piece(app, folder, "q1.csv"));
				Assert.Contains("CSV File : " + a, File.ReadAllText(Path.Combine(app.LogFolder, "SavingLog.txt")));
			}
		}

		[Fact]
		public void SplitWithTheRepeatedHeaderStartsEachPieceWithIt()
		{
			string a = App.Csv(Path.Combine(App.NewFolder(), "a.csv"), 10);

			using (App app = new App())
			{
				app.Type("Check2", "Check1");
				Assert.Contains("  " + a + " | 10 | 4 | 3 | Complete", Split(app, "4", a));

				string folder = Path.GetFileName(Path.GetDirectoryName(a));
				// With the header repeated, each piece takes 4 records after it: 1-4, 5-8 and then
				// 9 alone.
				Assert.Equal("id,name\r\n1,name1\r\n2,name2\r\n3,name3\r\n4,name4\r\n", Piece(app, folder, "a1.csv"));
				Assert.Equal("id,name\r\n5,name5\r\n6,name6\r\n7,name7\r\n8,name8\r\n", Piece(app, folder, "a2.csv"));
				Assert.Equal("id,name\r\n9,name9\r\n", Piece(app, folder, "a3.csv"));
			}
		}

		[Fact]
		public void TheTrialStopsEachFileAfter25Records()
		{
			string b = App.Csv(Path.Combine(App.NewFolder(), "b.csv"), 40);

			using (App app = new App())
			{
				Assert.Contains("  " + b + " | 40 | 10 | 3 | Complete", Split(app, "10", b));

				string folder = Path.GetFileName(Path.GetDirectoryName(b));
				// The header plus records 1 to 24 make 25 lines. At 10 per piece, b1 holds the
				// header and records 1-9, b2 holds 10-19, and b3 stops at 24, not at 29.
				Assert.Equal("20,name20\r\n21,name21\r\n22,name22\r\n23,name23\r\n24,name24\r\n", Piece(app, folder, "b3.csv"));
			}
		}

		[Fact]
		public void TheChosenEncodingReadsAndWritesThePieces()
		{
			string u = Path.Combine(App.NewFolder(), "u.csv");
			File.WriteAllText(u, "a,b\näh,öl\nx,y\n", Encoding.Unicode);

			using (App app = new App())
			{
				app.Type("EncodingPopUp Unicode");
				Assert.Contains("  " + u + " | 3 | 2 | 2 | Complete", Split(app, "2", u));

				string piece = Path.Combine(Run(app), Path.GetFileName(Path.GetDirectoryName(u)), "u1.csv");
				Assert.Equal("a,b\r\näh,öl\r\n", File.ReadAllText(piece, Encoding.Unicode));
				// Encoding.Unicode is UTF-16 little endian, so the piece starts with the FF FE
				// mark and then 'a' as two bytes.
				Assert.Equal(new byte[] { 0xFF, 0xFE, (byte)'a', 0 }, File.ReadAllBytes(piece).Take(4).ToArray());
			}
		}

		[Fact]
		public void OnlyTheCheckedCsvRowsAreSplit()
		{
			string data = App.NewFolder();
			string a = App.Csv(Path.Combine(data, "a.csv"), 4);
			string x = App.Csv(Path.Combine(data, "f", "x.csv"), 4);
			string y = App.Csv(Path.Combine(data, "f", "sub", "y.csv"), 4);

			using (App app = new App())
			{
				app.Type("AddFilesClick:", a, "", "AddFolderClick:", Path.Combine(data, "f"), "");
				app.ShowWhenLoaded();
				app.Type("TreeOutlineView 2", "RowCount 2", "SplitButtonClick:");
				app.WaitFor("Alert: Conversion Complete");
				app.Type("", "");
				string[] rows = app.Show().Split('\n').Where(line => line.EndsWith("| Complete")).ToArray();

				// Only x and y from the added folder are split, and a is not. Sorting by length
				// puts the shorter path of x first.
				Assert.Equal(new string[] { "  " + x + " | 4 | 2 | 2 | Complete", "  " + y + " | 4 | 2 | 2 | Complete" }, rows.OrderBy(row => row.Length));
				// y has 4 lines, so at 2 per piece y1 gets the header and record 1, and y2 gets
				// records 2 and 3.
				Assert.Equal("2,name2\r\n3,name3\r\n", Piece(app, Path.Combine("f", "sub"), "y2.csv"));
			}
		}

		[Fact]
		public void WrongInputIsRefusedBeforeAnythingIsWritten()
		{
			string a = App.Csv(Path.Combine(App.NewFolder(), "a.csv"), 4);

			using (App app = new App())
			{
				app.Type("RowCount 4", "SplitButtonClick:");
				app.WaitFor("Alert: Details Missing\n  You have not selected any file/folders.");
				// An empty RowCount gives a different alert than a bad value does.
				app.Type("", "AddFilesClick:", a, "", "TreeOutlineView 1", "RowCount", "SplitButtonClick:");
				app.WaitFor("Alert: Details Missing\n  Please enter");

				foreach (string rows in new string[] { "abc", "-3", "0" })
				{
					app.Type("", "RowCount " + rows, "SplitButtonClick:");
					app.WaitFor("Alert: Wrong Details");
				}
				app.Type("");

				Assert.Contains("TabView: Options", app.Show());
				// After every refusal, only the log folder is on the Desktop.
				Assert.Equal(new string[] { Path.Combine(app.Desktop, "TalsaTix") }, Directory.GetDirectories(app.Desktop));
			}
		}

		[Fact]
		public void Check2EnablesCheck1AndBrowseSetsTheDestination()
		{
			string destination = App.NewFolder();

			using (App app = new App())
			{
				app.Type("Check2", "Check1");
				Assert.Contains("Check1: [x] Repeat header in each split file\n", app.Show());

				app.Type("Check2", "BrowseClick:", destination, "");
				string window = app.Show();

				// Turning Check2 off clears Check1 as well as disabling it.
				Assert.Contains("Check1: [ ] Repeat header in each split file, disabled", window);
				Assert.Contains("DestPath: \"" + destination + "\"", window);
			}
		}

		[Fact]
		public void StopEndsTheRunAtTheNextRecord()
		{
			string data = App.NewFolder();
			for (int i = 0; i < 300; i++)
			{
				App.Csv(Path.Combine(data, "many", "m" + i + ".csv"), 30);
			}

			using (App app = new App())
			{
				app.Type("AddFolderClick:", Path.Combine(data, "many"), "");
				app.ShowWhenLoaded();
				// 300 files of 30 lines keep the run going long enough to stop it. The close
				// request is sent while the run is on.
				app.Type("TreeOutlineView 0", "RowCount 10", "SplitButtonClick:", "close");
				app.WaitFor("The close button is hidden.");
				// Busy waits until the Stop button is enabled, because a stop sent earlier would
				// have no effect.
				while (app.Show().Contains("Tab22StopButton: Stop, disabled"))
				{
				}
				app.Type("Tab22StopClick:", "1");
				app.WaitFor("Alert: Conversion Aborted");
				app.Type("", "");
				string window = app.Show();

				// The stop lands before the first file, in a file, which is then Aborted, or between two files.
				Assert.InRange(window.Split('\n').Count(line => line.EndsWith("| Aborted")), 0, 1);
				Assert.InRange(window.Split('\n').Count(line => line.EndsWith("| Complete")), 0, 298);
				Assert.DoesNotContain("| InProgress", window);
				Assert.Contains("close button shown", window);
			}
		}

		[Fact]
		public void ShowLogHandsTheSavingLogToTheSystem()
		{
			using (App app = new App())
			{
				app.Type("Tab22ShowClick:");
				app.Show();

				// Mono here has no program to open a file with, so the attempt is only logged.
				Assert.Contains("in VC.T22SHC01", File.ReadAllText(Path.Combine(app.LogFolder, "ErrorLog.txt")));
			}
		}
	}
}
