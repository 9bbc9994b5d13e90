using System;

namespace CalnoVia.FTP
{
	/// <summary>
	/// Represents a directory or a file
	/// </summary>
	public sealed class FtpItem
	{
		public FtpItem( string name, ItemType type )
		{
			Name = name;
			Type = type;
		}

		public string Name { get; }

		public ItemType Type { get; }

		/// <summary>
		/// Whether an entry from a remote listing is a folder or a file.
		/// </summary>
		public enum ItemType
		{
			Directory,
			File
		}
	}
}
