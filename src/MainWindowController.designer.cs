using Foundation;

namespace MsgViewer
{
	[Register ("MainWindowController")]
	partial class MainWindowController
	{
		[Action ("AddFilesClick:")]
		partial void AddFilesClick (Foundation.NSObject sender);

		[Action ("AddFolderClick:")]
		partial void AddFolderClick (Foundation.NSObject sender);

		[Action ("RemoveItemClick:")]
		partial void RemoveItemClick (Foundation.NSObject sender);
	}
}
