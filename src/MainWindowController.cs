/*
 * Passes the window's add-files, add-folder and remove-item actions, with their sender, to the
 * content view controller, which must be a ViewController or the cast throws.
 */
using System;
using Foundation;
using AppKit;

namespace MsgViewer
{
	public partial class MainWindowController : NSWindowController
	{
		public MainWindowController(IntPtr handle) : base(handle)
		{
		}

		partial void AddFilesClick(NSObject sender)
		{
			((ViewController)ContentViewController).AddFiles(sender);
		}

		partial void AddFolderClick(NSObject sender)
		{
			((ViewController)ContentViewController).AddFolder(sender);
		}

		partial void RemoveItemClick(NSObject sender)
		{
			((ViewController)ContentViewController).RemoveItem(sender);
		}
	}
}
