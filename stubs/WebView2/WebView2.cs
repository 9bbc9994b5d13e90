// Stand-in for the WebView2 embedded browser of the map editor (FormMapEditor), which runs only on
// Windows. It holds only the members that FormMapEditor and MapDialogHandler call: a plain control
// that loads nothing and answers each script call as a page that defines nothing would ("null").
// No browser runtime is installed, so asking for its version throws WebView2RuntimeNotFoundException.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
	/// <summary>Thrown when no WebView2 browser runtime is installed.</summary>
	public class WebView2RuntimeNotFoundException : Exception
	{
		public WebView2RuntimeNotFoundException(string message) : base(message)
		{
		}
	}

	/// <summary>The browser environment; here it stands for no runtime at all.</summary>
	public sealed class CoreWebView2Environment
	{
		private CoreWebView2Environment()
		{
		}

		public static string GetAvailableBrowserVersionString()
		{
			throw new WebView2RuntimeNotFoundException("No WebView2 browser runtime is installed on this system.");
		}

		public static Task<CoreWebView2Environment> CreateAsync(string? browserExecutableFolder = null, string? userDataFolder = null)
		{
			return Task.FromResult(new CoreWebView2Environment());
		}
	}

	/// <summary>The browser core of a control: it runs no script.</summary>
	public sealed class CoreWebView2
	{
		internal CoreWebView2()
		{
		}

		public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

		/// <summary>Returns the JSON of the script's result: "null", as no page defines anything.</summary>
		public Task<string> ExecuteScriptAsync(string javaScript)
		{
			return Task.FromResult("null");
		}
	}

	public sealed class CoreWebView2Settings
	{
		public bool AreBrowserAcceleratorKeysEnabled { get; set; } = true;

		public bool AreDefaultContextMenusEnabled { get; set; } = true;
	}

	public class CoreWebView2InitializationCompletedEventArgs : EventArgs
	{
		public CoreWebView2InitializationCompletedEventArgs(bool isSuccess)
		{
			IsSuccess = isSuccess;
		}

		public bool IsSuccess { get; }
	}

	public class CoreWebView2CreationProperties
	{
	}
}

namespace Microsoft.Web.WebView2.WinForms
{
	/// <summary>The browser control: an empty area that loads nothing.</summary>
	public class WebView2 : Control, ISupportInitialize
	{
		public event EventHandler<CoreWebView2InitializationCompletedEventArgs>? CoreWebView2InitializationCompleted;

		public CoreWebView2? CoreWebView2 { get; private set; }

		public bool AllowExternalDrop { get; set; }

		public CoreWebView2CreationProperties? CreationProperties { get; set; }

		public Color DefaultBackgroundColor
		{
			get => BackColor;
			set => BackColor = value;
		}

		public Uri? Source { get; set; }

		public double ZoomFactor { get; set; } = 1d;

		public Task EnsureCoreWebView2Async(CoreWebView2Environment? environment = null)
		{
			if (CoreWebView2 is null)
			{
				CoreWebView2 = new CoreWebView2();
				CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs(true));
			}

			return Task.CompletedTask;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
