// The host's part of the text-mode stand-in for macOS: it loads the storyboard, shows the initial
// window and runs the main loop, which takes one typed command a line from standard input:
//   SplitButtonClick:        clicks the button or toolbar item whose action that is
//   Check2                   clicks the view controller's outlet of that name
//   RowCount 4               types 4 into that text field, or chooses that title in a pop-up
//   TreeOutlineView 2        clicks the check box in row 2 of that outline
//   show                     prints the window and the value of each outlet
//   close                    clicks the window's close button
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Foundation;

namespace AppKit
{
	internal static class Host
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly object EndOfInput = new object();
		static BlockingCollection<object> queue = new BlockingCollection<object>();
		static Queue<object> deferred = new Queue<object>();
		static Dictionary<string, NSObject> actions = new Dictionary<string, NSObject>();
		static bool ended;

		internal static void Post(Action action)
		{
			queue.Add(action);
		}

		// The next typed line, for a modal panel. What the main thread was asked to run meanwhile
		// waits until the panel is answered. It returns null at the end of input.
		internal static string NextLine()
		{
			while (!ended)
			{
				object item = queue.Take();
				if (item == EndOfInput)
				{
					ended = true;
				}
				else if (item is string)
				{
					return (string)item;
				}
				else
				{
					deferred.Enqueue(item);
				}
			}
			return null;
		}

		internal static void Run(string storyboard)
		{
			Thread reader = new Thread(delegate ()
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					queue.Add(line.Trim());
				}
				queue.Add(EndOfInput);
			});
			reader.IsBackground = true;
			reader.Start();

			NSWindowController controller = Load(XDocument.Load(storyboard));
			NSWindow window = controller.Window;
			NSViewController content = controller.ContentViewController;
			NSButton close = window.StandardWindowButton(NSWindowButton.CloseButton);
			content.View.Window = window;
			content.ViewWillAppear();
			Console.WriteLine("Window \"" + window.Title + "\" is open. Type show to print it.");

			while (true)
			{
				// Unlike AppKit, where the app runs until it quits, the window closes by itself
				// once input has ended and every queued item has run, unless its close button is
				// hidden.
				if (ended && deferred.Count == 0 && queue.Count == 0 && !close.Hidden)
				{
					Close(content, close);
					return;
				}
				// Actions that NextLine set aside during a modal panel run before anything newer
				// in the queue.
				object item = deferred.Count > 0 ? deferred.Dequeue() : queue.Take();
				string line = item as string;
				if (item == EndOfInput)
				{
					ended = true;
				}
				else if (line == null)
				{
					((Action)item)();
				}
				else if (line == "close" && close.Hidden)
				{
					Console.WriteLine("The close button is hidden.");
				}
				else if (line == "close")
				{
					Close(content, close);
					return;
				}
				else if (line == "show")
				{
					Show(window, close, content);
				}
				else if (line.Length > 0)
				{
					Command(content, line);
				}
			}
		}

		// The close button is pressed while the window closes.
		static void Close(NSViewController content, NSButton close)
		{
			close.State = NSCellStateValue.On;
			content.ViewWillDisappear();
			close.State = NSCellStateValue.Off;
		}

		static void Show(NSWindow window, NSButton close, NSViewController content)
		{
			Console.WriteLine("Window \"" + window.Title + "\", close button " + (close.Hidden ? "hidden" : "shown"));
			foreach (PropertyInfo outlet in Outlets(content).OrderBy(outlet => outlet.Name, StringComparer.Ordinal))
			{
				NSObject value = (NSObject)outlet.GetValue(content);
				if (value != null)
				{
					Console.WriteLine((outlet.Name + ": " + value.Describe()).Replace(": \n", ":\n"));
				}
			}
			Console.WriteLine("(end of window)");
		}

		static IEnumerable<PropertyInfo> Outlets(NSObject owner)
		{
			return owner.GetType().GetProperties(Members).Where(property => property.GetCustomAttribute<OutletAttribute>() != null);
		}

		static void Command(NSViewController content, string line)
		{
			int space = line.IndexOf(' ');
			string name = space < 0 ? line : line.Substring(0, space);
			string value = space < 0 ? "" : line.Substring(space + 1).Trim();
			NSObject target;
			if (!actions.TryGetValue(name, out target))
			{
				PropertyInfo outlet = Outlets(content).FirstOrDefault(property => property.Name == name);
				target = outlet == null ? null : (NSObject)outlet.GetValue(content);
			}
			NSButton button = target as NSButton;
			int row;
			if (target is NSToolbarItem)
			{
				((NSToolbarItem)target).Click();
			}
			else if (target is NSOutlineView && int.TryParse(value, out row))
			{
				((NSOutlineView)target).ClickRow(row);
			}
			else if (target is NSTextField)
			{
				((NSTextField)target).StringValue = value;
			}
			else if (target is NSPopUpButton)
			{
				if (!((NSPopUpButton)target).SelectTitle(value))
				{
					Console.WriteLine(name + " has no item \"" + value + "\".");
				}
			}
			else if (button != null)
			{
				if (!button.Enabled || button.Hidden)
				{
					Console.WriteLine(name + " is disabled.");
				}
				else
				{
					button.Click();
				}
			}
			else
			{
				Console.WriteLine("Unknown command: " + line);
			}
		}

		static NSWindowController Load(XDocument storyboard)
		{
			Dictionary<XElement, NSObject> created = new Dictionary<XElement, NSObject>();
			Dictionary<string, NSObject> byId = new Dictionary<string, NSObject>();

			foreach (XElement element in storyboard.Descendants().Where(element => element.Attribute("id") != null))
			{
				Type type = TypeOf(element);
				if (type == null)
				{
					continue;
				}
				// A class with an IntPtr constructor gets IntPtr.Zero rather than the native
				// handle that AppKit passes.
				NSObject item = (NSObject)(type.GetConstructor(new Type[] { typeof(IntPtr) }) != null ? Activator.CreateInstance(type, IntPtr.Zero) : Activator.CreateInstance(type));
				NSObject parent = Owner(element, created);
				string key = (string)element.Attribute("key");
				created[element] = item;
				byId[(string)element.Attribute("id")] = item;

				if (parent is NSViewController && key == "view")
				{
					((NSViewController)parent).View = (NSView)item;
				}
				else if (parent is NSWindowController && key == "window")
				{
					((NSWindowController)parent).Window = (NSWindow)item;
				}
				else if (parent != null)
				{
					parent.Adopt(item);
				}
				Configure(item, element);
			}

			foreach (XElement connections in storyboard.Descendants("connections"))
			{
				NSObject owner = Owner(connections, created);
				foreach (XElement link in connections.Elements())
				{
					NSObject other = byId[(string)link.Attribute("destination") ?? (string)link.Attribute("target")];
					if (link.Name == "outlet")
					{
						owner.GetType().GetProperty((string)link.Attribute("property"), Members).SetValue(owner, other);
					}
					else if (link.Name == "action")
					{
						Connect(owner, (string)link.Attribute("selector"), other);
					}
					else if (link.Name == "segue")
					{
						((NSWindowController)owner).ContentViewController = (NSViewController)other;
					}
				}
			}

			foreach (NSObject item in created.Values)
			{
				item.AwakeFromNib();
			}
			return (NSWindowController)byId[(string)storyboard.Root.Attribute("initialViewController")];
		}

		// A custom class is found by its [Register] name, any other element by its AppKit name.
		static Type TypeOf(XElement element)
		{
			string custom = (string)element.Attribute("customClass");
			if (custom != null)
			{
				return Assembly.GetEntryAssembly().GetTypes().First(type => type.GetCustomAttribute<RegisterAttribute>() != null && type.GetCustomAttribute<RegisterAttribute>().Name == custom);
			}
			string name = element.Name.LocalName;
			// An element with no matching AppKit.NS type is skipped, so its children attach to the
			// nearest ancestor that was created.
			return typeof(Host).Assembly.GetType("AppKit.NS" + char.ToUpper(name[0]) + name.Substring(1));
		}

		static NSObject Owner(XElement element, Dictionary<XElement, NSObject> created)
		{
			for (XElement parent = element.Parent; parent != null; parent = parent.Parent)
			{
				if (created.ContainsKey(parent))
				{
					return created[parent];
				}
			}
			return null;
		}

		static void Configure(NSObject item, XElement element)
		{
			XElement cell = element.Element("buttonCell");
			if (item is NSWindow)
			{
				((NSWindow)item).Title = (string)element.Attribute("title") ?? "";
			}
			else if (item is NSTabViewItem)
			{
				((NSTabViewItem)item).Label = (string)element.Attribute("label");
			}
			else if (item is NSTableColumn)
			{
				((NSTableColumn)item).Identifier = (string)element.Attribute("identifier");
			}
			else if (item is NSButton && cell != null)
			{
				((NSButton)item).Title = (string)cell.Attribute("title") ?? "";
				((NSButton)item).CheckBox = (string)cell.Attribute("type") == "check";
			}
		}

		// The sender's click calls the target's method that carries [Action (selector)].
		static void Connect(NSObject sender, string selector, NSObject target)
		{
			MethodInfo method = null;
			for (Type type = target.GetType(); method == null; type = type.BaseType)
			{
				method = type.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.GetCustomAttribute<ActionAttribute>() != null && m.GetCustomAttribute<ActionAttribute>().Selector == selector);
			}
			EventHandler handler = delegate { method.Invoke(target, new object[] { sender }); };
			if (sender is NSControl)
			{
				((NSControl)sender).Activated += handler;
			}
			else
			{
				((NSToolbarItem)sender).Activated += handler;
			}
			// Only the last sender for a selector is kept, so typing that selector clicks that one
			// control.
			actions[selector] = sender;
		}
	}
}
