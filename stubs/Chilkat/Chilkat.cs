// Stand-in for the commercial Chilkat FTP/HTTP component, which cannot be had or loaded here.
// It holds only the members that ChilkatFtp, DummyFtp and PublishAsync call. Its unlock calls always
// refuse, as for a copy with no licence, and a component that is not unlocked refuses every operation
// with a LastErrorText that says so.
namespace Chilkat
{
	/// <summary>Base of the stand-in components: every operation is refused until unlocked, which never happens.</summary>
	public abstract class Component
	{
		private const string kNotUnlocked = "The component is not unlocked: no licence is installed.";

		public string LastErrorText { get; protected set; } = string.Empty;

		public string LastReply { get; protected set; } = string.Empty;

		protected bool Refuse()
		{
			LastErrorText = kNotUnlocked;
			return false;
		}

		protected bool Unlock(string code)
		{
			LastErrorText = "Unlock refused for code '" + code + "': no licence is installed.";
			return false;
		}
	}

	/// <summary>Global settings of the component bundle.</summary>
	public sealed class Global : Component
	{
		public bool UnlockBundle(string code) => Unlock(code);
	}

	/// <summary>The FTP client component.</summary>
	public sealed class Ftp2 : Component
	{
		public bool KeepSessionLog { get; set; }
		public bool PreferNlst { get; set; }
		public string Hostname { get; set; } = string.Empty;
		public string Username { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;
		public bool AuthTls { get; set; }
		public bool Ssl { get; set; }
		public bool IsConnected => false;
		public string SessionLog => string.Empty;

		public bool UnlockComponent(string code) => Unlock(code);
		public bool Connect() => Refuse();
		public bool Disconnect() => Refuse();
		public bool CheckConnection() => Refuse();
		public bool ChangeRemoteDir(string path) => Refuse();
		public bool CreateRemoteDir(string path) => Refuse();
		public bool RemoveRemoteDir(string path) => Refuse();
		public bool DeleteRemoteFile(string name) => Refuse();
		public bool DeleteTree() => Refuse();
		public bool GetFile(string remotePath, string localPath) => Refuse();
		public bool LargeFileUpload(string localPath, string remotePath, int chunkSize) => Refuse();

		public int GetDirCount()
		{
			Refuse();
			return -1;
		}

		public string? GetFilename(int index)
		{
			Refuse();
			return null;
		}

		public bool GetIsDirectory(int index) => Refuse();

		public string? GetCurrentRemoteDir()
		{
			Refuse();
			return null;
		}
	}

	/// <summary>The HTTP client component.</summary>
	public sealed class Http : Component
	{
		public bool UnlockComponent(string code) => Unlock(code);

		public string? QuickGetStr(string url)
		{
			Refuse();
			return null;
		}
	}
}
