// A text-mode stand-in for the macOS host (Foundation), with only the members the program calls.
// It is not Apple's framework: see AppKit.cs and Host.cs for how the window is shown and driven.
using System;
using System.Threading;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public string Name;

		public RegisterAttribute(string name)
		{
			Name = name;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OutletAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ActionAttribute : Attribute
	{
		public string Selector;

		public ActionAttribute(string selector)
		{
			Selector = selector;
		}
	}

	public class NSObject : IDisposable
	{
		public NSObject()
		{
		}

		public NSObject(IntPtr handle)
		{
		}

		public virtual void AwakeFromNib()
		{
		}

		// The action runs later on the main thread, in order with the lines typed on standard input.
		public void BeginInvokeOnMainThread(Action action)
		{
			AppKit.Host.Post(action);
		}

		// The same, and the caller waits until the action has run.
		public void InvokeOnMainThread(Action action)
		{
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				AppKit.Host.Post(delegate { action(); done.Set(); });
				done.WaitOne();
			}
		}

		public void Dispose()
		{
		}

		// Adds an object that the storyboard nests inside this one.
		internal virtual void Adopt(NSObject child)
		{
		}

		// The value that the typed command "show" prints for an outlet.
		internal virtual string Describe()
		{
			return GetType().Name;
		}
	}

	public class NSUrl : NSObject
	{
		public string Path;

		internal NSUrl(string path)
		{
			Path = path;
		}
	}

	public class NSString : NSObject
	{
		internal string Value;

		public NSString(string value)
		{
			Value = value;
		}
	}

	public class NSMutableString : NSString
	{
		public NSMutableString() : base("")
		{
		}

		public void SetString(NSString value)
		{
			Value = value.Value;
		}
	}
}
