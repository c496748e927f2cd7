/*
 * Drives the file and folder tree through typed button commands and checks the printed window
 * rows. Each row prints as its number, two spaces of indent per level, a mark ([ ], [x] or [-])
 * and a title, with row 0 being Desktop in these tests; Row and Count read these prints back. An
 * add command is followed by one path per line and an empty line. Folder scans finish in the
 * background, so tests that add folders wait with ShowWhenLoaded.
 */
using System;
using System.IO;
using Xunit;

namespace MsgViewer.Tests
{
	public class TreeTests
	{
		[Fact]
		public void AddFilesShowsEachFileWithItsRecordCount()
		{
			string data = App.NewFolder();
			string a = App.Csv(Path.Combine(data, "a.csv"), 10);
			string b = App.Csv(Path.Combine(data, "b.csv"), 3);

			using (App app = new App())
			{
				// The second click gets only an empty line and must add nothing, leaving exactly a
				// and b under Desktop.
				app.Type("AddFilesClick:", a, b, "", "AddFilesClick:", "");
				string window = app.Show();

				Assert.Contains("  0 [ ] Desktop\n  1   [ ] " + a + " (10)\n  2   [ ] " + b + " (3)\n(end of window)", window);
			}
		}

		[Fact]
		public void AddFolderShowsItsSubfoldersAndNonEmptyCsvFiles()
		{
			string data = App.NewFolder();
			App.Csv(Path.Combine(data, "f", "sub", "y.csv"), 5);
			App.Csv(Path.Combine(data, "g", "sub", "w.csv"), 2);
			File.WriteAllText(Path.Combine(data, "f", "empty.csv"), "");
			File.WriteAllText(Path.Combine(data, "f", "note.txt"), "a,b\n");

			using (App app = new App())
			{
				app.Type("AddFolderClick:", Path.Combine(data, "f"), Path.Combine(data, "g"), "");
				string window = app.ShowWhenLoaded();

				// The expected text is contiguous, so empty.csv and note.txt must not appear under
				// f.
				Assert.Contains("  1   [ ] " + Path.Combine(data, "f") + "\n  2     [ ] sub\n  3       [ ] y.csv (5)\n"
					+ "  4   [ ] " + Path.Combine(data, "g") + "\n  5     [ ] sub\n  6       [ ] w.csv (2)\n(end of window)", window);
			}
		}

		[Fact]
		public void AddingAFileOrFolderAgainIsRefusedUntilItIsRemoved()
		{
			string data = App.NewFolder();
			string a = App.Csv(Path.Combine(data, "a.csv"), 4);
			App.Csv(Path.Combine(data, "f", "x.csv"), 4);

			using (App app = new App())
			{
				app.Type("AddFilesClick:", a, "", "AddFolderClick:", Path.Combine(data, "f"), "");
				app.ShowWhenLoaded();

				app.Type("AddFilesClick:", a, "");
				app.WaitFor("Alert: Already Exists");
				// A trailing slash still counts as the same folder; each alert is dismissed with
				// an empty line.
				app.Type("", "AddFolderClick:", Path.Combine(data, "f") + "/", "");
				app.WaitFor("Alert: Already Exists");
				app.Type("");
				// The refused folder add must not have put a second copy of f's rows in the tree.
				Assert.Equal(1, Count(app.ShowWhenLoaded(), "x.csv"));

				// Checks row 1, the file a, removes it by answering 1 to the confirmation, then
				// adds it again.
				app.Type("TreeOutlineView 1", "RemoveItemClick:", "1", "AddFilesClick:", a, "");
				string window = app.Show();

				Assert.DoesNotContain("Already Exists", window);
				Assert.Equal(1, Count(window, a));
			}
		}

		[Fact]
		public void CheckingARowChecksAllUnderItAndMarksItsAncestors()
		{
			string data = App.NewFolder();
			App.Csv(Path.Combine(data, "f", "x.csv"), 4);
			App.Csv(Path.Combine(data, "f", "sub", "y.csv"), 4);

			using (App app = new App())
			{
				app.Type("AddFolderClick:", Path.Combine(data, "f"), "");
				app.ShowWhenLoaded();

				app.Type("TreeOutlineView 1");
				// Checking the folder checks it and everything beneath it, four rows in all.
				Assert.Equal(4, Count(app.Show(), "[x]"));

				// Unchecking y.csv clears sub, whose only child it is, and leaves f and Desktop
				// partly checked as [-].
				app.Type("TreeOutlineView " + Row(app.Show(), "y.csv"));
				string window = app.Show();

				Assert.Contains("  0 [-] Desktop\n  1   [-] " + Path.Combine(data, "f") + "\n", window);
				Assert.Contains("[ ] sub\n", window);
				Assert.Contains("[ ] y.csv", window);
				Assert.Equal(1, Count(window, "[x]"));

				// Two clicks on the partly checked folder must end with no row checked or marked.
				app.Type("TreeOutlineView 1", "TreeOutlineView 1");
				Assert.Equal(0, Count(app.Show(), "[x]") + Count(app.Show(), "[-]"));
			}
		}

		[Fact]
		public void RemoveTakesExactlyTheCheckedRowsAfterYes()
		{
			string data = App.NewFolder();
			string a = App.Csv(Path.Combine(data, "a.csv"), 4);
			App.Csv(Path.Combine(data, "f", "x.csv"), 4);
			App.Csv(Path.Combine(data, "f", "z.csv"), 4);

			using (App app = new App())
			{
				app.Type("RemoveItemClick:");
				app.WaitFor("Alert: No Selection");
				app.Type("", "AddFilesClick:", a, "", "AddFolderClick:", Path.Combine(data, "f"), "");
				// Only x.csv is checked before removal is asked for.
				app.Type("TreeOutlineView " + Row(app.ShowWhenLoaded(), "x.csv"), "RemoveItemClick:");
				app.WaitFor("Alert: Remove Confirmation");
				// Answer 2 declines, so x.csv stays in the tree and stays checked.
				app.Type("2");
				Assert.Contains("[x] x.csv", app.Show());

				app.Type("RemoveItemClick:", "1");
				string window = app.Show();

				Assert.DoesNotContain("x.csv", window);
				// The remaining rows are renumbered with no gap where x.csv was.
				Assert.Contains("  1   [ ] " + a + " (4)\n  2   [ ] " + Path.Combine(data, "f") + "\n  3     [ ] z.csv (4)\n", window);
			}
		}

		// The number of the tree row whose title holds name.
		static string Row(string window, string name)
		{
			// Takes the first line holding name and returns its leading number, e.g. "  3       [
			// ] y.csv (5)" gives "3".
			string line = Array.Find(window.Split('\n'), part => part.Contains(name));
			return line.Trim().Split(' ')[0];
		}

		static int Count(string text, string part)
		{
			// Splitting on part gives one more piece than there are non-overlapping matches: "[x]
			// a [x]" splits into three pieces, giving 2.
			return text.Split(new string[] { part }, StringSplitOptions.None).Length - 1;
		}
	}
}
