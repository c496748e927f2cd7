/*
 * Start-up checks. A fresh HOME opens the trial window with its default controls and creates the
 * log folder, and the close command ends the process. A Dark appearance recolours the boxes. A
 * config file placed under HOME raises an alert, after which the trial window still opens.
 */
using System;
using System.IO;
using Xunit;

namespace MsgViewer.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensTheTrialWindowAndCloseEndsIt()
		{
			using (App app = new App())
			{
				string window = app.Show();

				Assert.StartsWith("Window \"" + Constants.PRODUCTNAMEDEMO + "\", close button shown", window);
				Assert.Contains("TabView: Options", window);
				Assert.Contains("DestPath: \"" + app.Desktop + "\"", window);
				Assert.Contains("EncodingPopUp: Default (29 items)", window);
				Assert.Contains("Check1: [ ] Repeat header in each split file, disabled", window);
				// The newline right after the label shows Check2 has no disabled note, unlike
				// Check1.
				Assert.Contains("Check2: [ ] Header in first row\n", window);
				Assert.Contains("Box1: fill default", window);
				Assert.True(Directory.Exists(app.LogFolder));

				app.Type("close");
				Assert.True(app.Exited());
			}
		}

		[Fact]
		public void DarkAppearanceRecoloursTheBoxes()
		{
			using (App app = new App(appearance: "Dark"))
			{
				string window = app.Show();

				Assert.Contains("Box1: fill DarkGray", window);
				Assert.Contains("Box2: fill SystemGray", window);
				Assert.Contains("Box3: fill DarkGray", window);
			}
		}

		[Fact]
		public void LicenceConfigIsRefusedAndTheTrialOpens()
		{
			string home = App.NewFolder();
			Directory.CreateDirectory(Path.Combine(home, Constants.PRODUCTNAMEDIR));
			File.WriteAllText(Path.Combine(home, Constants.PRODUCTNAMEDIR, Constants.CONFIGFILE), "PType:2\n");

			using (App app = new App(home))
			{
				// An empty line answers the alert before the window is printed.
				app.WaitFor("Alert: ErrorCode001");
				app.Type("");

				Assert.StartsWith("Window \"" + Constants.PRODUCTNAMEDEMO + "\"", app.Show());
			}
		}
	}
}
