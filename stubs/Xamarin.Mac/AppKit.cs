// A text-mode stand-in for the macOS host (AppKit), with only the members the program calls.
// It is not Apple's framework: controls keep their values in memory, the typed command "show"
// prints them (see Host.cs), and modal panels are answered on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Foundation;

namespace AppKit
{
	public enum NSCellStateValue
	{
		Mixed = -1,
		Off = 0,
		On = 1,
	}

	public enum NSButtonType
	{
		Switch = 3,
	}

	public enum NSWindowButton
	{
		CloseButton,
	}

	public enum NSAlertStyle
	{
		Warning,
		Informational,
		Critical,
	}

	public enum NSImageName
	{
		Caution,
		StatusAvailable,
	}

	public enum NSAlertButtonReturn
	{
		First = 1000,
		Second = 1001,
	}

	public enum NSModalResponse
	{
		Cancel = 0,
		OK = 1,
	}

	public static class NSApplication
	{
		/// <summary>
		/// The body is empty in this stub, unlike Xamarin.Mac, where Init sets up the native
		/// runtime before Main runs.
		/// </summary>
		public static void Init()
		{
		}

		// Loads Main.storyboard beside the program, shows its initial window and runs the main loop.
		public static void Main(string[] args)
		{
			Host.Run(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Main.storyboard"));
		}
	}

	public class NSAppearance : NSObject
	{
		public string Name;

		internal NSAppearance(string name)
		{
			Name = name;
		}
	}

	public class NSColor : NSObject
	{
		string name;

		NSColor(string name)
		{
			this.name = name;
		}

		public static NSColor DarkGray
		{
			get { return new NSColor("DarkGray"); }
		}

		public static NSColor SystemGray
		{
			get { return new NSColor("SystemGray"); }
		}

		internal override string Describe()
		{
			return name;
		}
	}

	public class NSImage : NSObject
	{
		/// <summary>
		/// The name is ignored and a blank image is returned, unlike AppKit, which gives the named
		/// system image.
		/// </summary>
		public static NSImage ImageNamed(NSImageName name)
		{
			return new NSImage();
		}
	}

	public class NSWindow : NSObject
	{
		NSButton closeButton = new NSButton();

		public string Title { get; set; } = "";

		/// <summary>
		/// The argument is ignored and every call gives the same close button, whereas AppKit gives
		/// the button of the kind asked for.
		/// </summary>
		public NSButton StandardWindowButton(NSWindowButton button)
		{
			return closeButton;
		}
	}

	public class NSWindowController : NSObject
	{
		public NSWindowController(IntPtr handle) : base(handle)
		{
		}

		public NSWindow Window { get; set; }

		public NSViewController ContentViewController { get; set; }
	}

	public class NSViewController : NSObject
	{
		NSView view;
		bool viewLoaded;

		public NSViewController(IntPtr handle) : base(handle)
		{
		}

		// The first use of the view loads it, as AppKit does.
		public NSView View
		{
			get
			{
				if (!viewLoaded)
				{
					viewLoaded = true;
					ViewDidLoad();
				}
				return view;
			}
			set { view = value; }
		}

		public virtual NSObject RepresentedObject { get; set; }

		public virtual void ViewDidLoad()
		{
		}

		public virtual void ViewWillAppear()
		{
		}

		public virtual void ViewWillDisappear()
		{
		}
	}

	public class NSView : NSObject
	{
		public NSWindow Window { get; internal set; }

		public bool Hidden { get; set; }

		public string ToolTip { get; set; }

		// The system setting AppleInterfaceStyle=Dark is read from the environment.
		public NSAppearance GetEffectiveAppearance()
		{
			bool dark = Environment.GetEnvironmentVariable("AppleInterfaceStyle") == "Dark";
			return new NSAppearance(dark ? "NSAppearanceNameDarkAqua" : "NSAppearanceNameAqua");
		}
	}

	public class NSControl : NSView
	{
		public bool Enabled { get; set; } = true;

		public string StringValue { get; set; } = "";

		public event EventHandler Activated;

		internal virtual void Click()
		{
			if (Activated != null)
			{
				Activated(this, EventArgs.Empty);
			}
		}

		internal string Flags()
		{
			return (Enabled ? "" : ", disabled") + (Hidden ? ", hidden" : "");
		}

		internal override string Describe()
		{
			return "\"" + StringValue + "\"" + Flags();
		}
	}

	public class NSTextField : NSControl
	{
	}

	public class NSButton : NSControl
	{
		internal bool CheckBox;

		public string Title { get; set; } = "";

		public NSCellStateValue State { get; set; }

		public bool AllowsMixedState { get; set; }

		public void SetButtonType(NSButtonType type)
		{
			CheckBox = type == NSButtonType.Switch;
		}

		// A check box flips before it sends its action.
		internal override void Click()
		{
			// AllowsMixedState is ignored here: a click only ever gives On or Off, and a Mixed box
			// turns On, whereas AppKit also steps a button that allows the mixed state through
			// Mixed.
			if (CheckBox)
			{
				State = State == NSCellStateValue.On ? NSCellStateValue.Off : NSCellStateValue.On;
			}
			base.Click();
		}

		internal override string Describe()
		{
			if (!CheckBox)
			{
				return Title + Flags();
			}
			string box = State == NSCellStateValue.On ? "[x]" : State == NSCellStateValue.Mixed ? "[-]" : "[ ]";
			return box + " " + Title + Flags();
		}
	}

	public class NSMenuItem : NSObject
	{
		public string Title { get; set; }
	}

	public class NSPopUpButton : NSButton
	{
		List<NSMenuItem> items = new List<NSMenuItem>();
		int selected = -1;

		public NSMenuItem SelectedItem
		{
			get { return selected < 0 ? null : items[selected]; }
		}

		public void RemoveAllItems()
		{
			items.Clear();
			selected = -1;
		}

		public void AddItem(string title)
		{
			items.Add(new NSMenuItem() { Title = title });
			if (selected < 0)
			{
				selected = 0;
			}
		}

		public void SelectItem(nint index)
		{
			selected = (int)index;
		}

		internal bool SelectTitle(string title)
		{
			int index = items.FindIndex(item => item.Title == title);
			if (index >= 0)
			{
				selected = index;
			}
			return index >= 0;
		}

		internal override string Describe()
		{
			return (selected < 0 ? "(none)" : items[selected].Title) + " (" + items.Count + " items)" + Flags();
		}
	}

	public class NSProgressIndicator : NSView
	{
		public double DoubleValue { get; set; }

		internal override string Describe()
		{
			return DoubleValue.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}

	public class NSBox : NSView
	{
		public NSColor FillColor { get; set; }

		internal override string Describe()
		{
			return "fill " + (FillColor == null ? "default" : FillColor.Describe());
		}
	}

	public class NSTabViewItem : NSObject
	{
		internal string Label;
	}

	public class NSTabView : NSView
	{
		List<NSTabViewItem> items = new List<NSTabViewItem>();
		NSTabViewItem selected;

		public NSTabViewItem Item(nint index)
		{
			return items[(int)index];
		}

		public void Select(NSTabViewItem item)
		{
			selected = item;
		}

		internal override void Adopt(NSObject child)
		{
			if (child is NSTabViewItem)
			{
				items.Add((NSTabViewItem)child);
				selected = selected ?? items[0];
			}
		}

		internal override string Describe()
		{
			return selected == null ? "(none)" : selected.Label;
		}
	}

	public class NSTableColumn : NSObject
	{
		public string Identifier { get; set; }
	}

	// Rows are asked of the data source and the delegate at every "show", so ReloadData and
	// ScrollRowToVisible have nothing left to do.
	public class NSTableView : NSControl
	{
		internal List<NSTableColumn> Columns = new List<NSTableColumn>();

		public NSTableViewDataSource DataSource { get; set; }

		public NSTableViewDelegate Delegate { get; set; }

		public void ReloadData()
		{
		}

		public void ScrollRowToVisible(nint row)
		{
		}

		internal override void Adopt(NSObject child)
		{
			if (child is NSTableColumn)
			{
				Columns.Add((NSTableColumn)child);
			}
		}

		internal override string Describe()
		{
			string text = "\n  " + string.Join(" | ", Columns.Select(column => column.Identifier));
			for (nint row = 0; DataSource != null && Delegate != null && row < DataSource.GetRowCount(this); row++)
			{
				text += "\n  " + string.Join(" | ", Columns.Select(column => ((NSControl)Delegate.GetViewForItem(this, column, row)).StringValue));
			}
			return text;
		}
	}

	// Every row is shown expanded, since there is no disclosure triangle to click in text, so
	// ExpandItem has nothing left to do.
	public class NSOutlineView : NSTableView
	{
		public new NSOutlineViewDataSource DataSource { get; set; }

		public new NSOutlineViewDelegate Delegate { get; set; }

		public void ExpandItem(NSObject item, bool expandChildren)
		{
		}

		List<KeyValuePair<NSObject, int>> Rows(NSObject item, int level, List<KeyValuePair<NSObject, int>> rows)
		{
			for (nint i = 0; DataSource != null && i < DataSource.GetChildrenCount(this, item); i++)
			{
				NSObject child = DataSource.GetChild(this, i, item);
				rows.Add(new KeyValuePair<NSObject, int>(child, level));
				if (DataSource.ItemExpandable(this, child))
				{
					Rows(child, level + 1, rows);
				}
			}
			return rows;
		}

		NSView Cell(NSObject item)
		{
			// Only the first column's cell is asked for, so an outline here shows one column,
			// unlike AppKit, which asks the delegate for every column.
			return Delegate.GetView(this, Columns[0], item);
		}

		internal void ClickRow(int row)
		{
			List<KeyValuePair<NSObject, int>> rows = Rows(null, 0, new List<KeyValuePair<NSObject, int>>());
			if (row < 0 || row >= rows.Count)
			{
				Console.WriteLine("There is no row " + row + ".");
				return;
			}
			((NSControl)Cell(rows[row].Key)).Click();
		}

		internal override string Describe()
		{
			string text = "";
			List<KeyValuePair<NSObject, int>> rows = Rows(null, 0, new List<KeyValuePair<NSObject, int>>());
			for (int row = 0; row < rows.Count; row++)
			{
				text += "\n  " + row + " " + new string(' ', 2 * rows[row].Value) + Cell(rows[row].Key).Describe();
			}
			return text;
		}
	}

	public class NSOutlineViewDataSource : NSObject
	{
		public virtual nint GetChildrenCount(NSOutlineView outlineView, NSObject item)
		{
			return 0;
		}

		public virtual NSObject GetChild(NSOutlineView outlineView, nint childIndex, NSObject item)
		{
			return null;
		}

		public virtual bool ItemExpandable(NSOutlineView outlineView, NSObject item)
		{
			return false;
		}
	}

	public class NSOutlineViewDelegate : NSObject
	{
		public virtual NSView GetView(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item)
		{
			return null;
		}
	}

	public class NSTableViewDataSource : NSObject
	{
		public virtual nint GetRowCount(NSTableView tableView)
		{
			return 0;
		}
	}

	public class NSTableViewDelegate : NSObject
	{
		public virtual NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
		{
			return null;
		}
	}

	public class NSToolbarItem : NSObject
	{
		public event EventHandler Activated;

		internal void Click()
		{
			if (Activated != null)
			{
				Activated(this, EventArgs.Empty);
			}
		}
	}

	public class NSScrollView : NSView
	{
	}

	public class NSSplitView : NSView
	{
	}

	public class NSTextStorage : NSObject
	{
		public NSMutableString MutableString { get; } = new NSMutableString();
	}

	public class NSTextView : NSView
	{
		public NSTextStorage TextStorage { get; } = new NSTextStorage();
	}

	// The alert prints its texts and numbered buttons and takes one typed line: a number picks that
	// button, anything else the first.
	public class NSAlert : NSObject
	{
		List<string> buttons = new List<string>();

		public NSAlertStyle AlertStyle { get; set; }

		public NSImage Icon { get; set; }

		public string MessageText { get; set; } = "";

		public string InformativeText { get; set; } = "";

		public void AddButton(string title)
		{
			buttons.Add(title);
		}

		public nint RunModal()
		{
			if (buttons.Count == 0)
			{
				buttons.Add("OK");
			}
			Console.WriteLine("Alert: " + MessageText);
			if (InformativeText.Length > 0)
			{
				Console.WriteLine("  " + InformativeText);
			}
			Console.WriteLine("  " + string.Join("  ", buttons.Select((title, i) => "[" + (i + 1) + "] " + title)));
			string answer = Host.NextLine();
			int choice;
			if (answer == null || !int.TryParse(answer, out choice) || choice < 1 || choice > buttons.Count)
			{
				choice = 1;
			}
			Console.WriteLine("  -> " + buttons[choice - 1]);
			return (int)NSAlertButtonReturn.First + choice - 1;
		}
	}

	// The panel takes typed paths, one a line, until a blank line or the end of input; none is Cancel.
	public class NSOpenPanel : NSObject
	{
		public static NSOpenPanel OpenPanel
		{
			get { return new NSOpenPanel(); }
		}

		public bool CanChooseFiles { get; set; } = true;

		public bool CanChooseDirectories { get; set; }

		public bool AllowsMultipleSelection { get; set; }

		public string[] AllowedFileTypes { get; set; }

		public NSUrl[] Urls { get; private set; } = new NSUrl[0];

		public NSUrl Url
		{
			get { return Urls.Length > 0 ? Urls[0] : null; }
		}

		bool CanChoose(string path)
		{
			if (CanChooseDirectories && Directory.Exists(path))
			{
				return true;
			}
			return CanChooseFiles && File.Exists(path) && (AllowedFileTypes == null || AllowedFileTypes.Any(type => path.EndsWith("." + type, StringComparison.OrdinalIgnoreCase)));
		}

		public nint RunModal()
		{
			string what = CanChooseFiles ? "file" + (AllowedFileTypes == null ? "" : " (" + string.Join(", ", AllowedFileTypes) + ")") : "folder";
			Console.WriteLine("Open panel: type the path of " + (AllowsMultipleSelection ? "each " : "one ") + what + ", one a line, then a blank line");
			List<NSUrl> urls = new List<NSUrl>();
			string line;
			while (!string.IsNullOrWhiteSpace(line = Host.NextLine()))
			{
				// A relative path resolves against the working directory, and only a path that
				// already exists can pass CanChoose.
				string path = Path.GetFullPath(line);
				// A trailing slash is dropped, except on the root "/", so a folder typed either
				// way gives the same url.
				path = path.Length > 1 ? path.TrimEnd('/') : path;
				if (!CanChoose(path))
				{
					Console.WriteLine("  cannot choose " + path);
				}
				else if (urls.Count > 0 && !AllowsMultipleSelection)
				{
					Console.WriteLine("  only one may be chosen");
				}
				else
				{
					urls.Add(new NSUrl(path));
				}
			}
			Urls = urls.ToArray();
			return (nint)(int)(urls.Count > 0 ? NSModalResponse.OK : NSModalResponse.Cancel);
		}
	}
}
