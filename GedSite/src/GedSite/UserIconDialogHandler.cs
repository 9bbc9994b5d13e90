	using System;
	using System.IO;
	using System.Reflection;
	using CalnoVia.Text;
	using CalnoVia.Properties;
	using CalnoVia.Utility;
	
	namespace GedSite
	{
		/// <summary>
		/// Dialog handler for [pe-item-name-icon].
		/// </summary>
		public sealed class UserIconDialogHandler : IGroupDialogHandler
		{
			private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
	
			private readonly PropertiesContext _properties;
	
			public UserIconDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
			{
				_properties = propertiesContext;
			}
	
			public bool CanSave()
			{
				return true;
			}
	
			public void DialogOpen()
			{
			}
	
			/// <summary>
			/// Only the image key is rewritten; every change is logged, whatever its key.
			/// </summary>
			public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
			{
				if (e.PropertyValue.Key.Equals(@"item-name-icon.image"))
				{
					// Copy image file as entered to same relative folder location as the original.
					string filename = WebSafeFileName.SafeName(Path.GetFileName(e.PropertyValue.Value));
					string folder = _properties.Paths.GetSubfolder(e.PropertyValue.Value);
					if (folder.IsNullOrEmpty())
						folder = GedSitePaths.UserImagesFolderName;
				
					string inputSubfolder = Path.Combine(_properties.Paths.InputFolder(), folder);
					string inputPath = Path.Combine(inputSubfolder, filename);
					Directory.CreateDirectory(inputSubfolder);
					// Skips the copy when the chosen file already sits at the target path,
					// comparing without regard to case, so it is not copied onto itself.
					if (!inputPath.Equals(e.PropertyValue.Value, StringComparison.OrdinalIgnoreCase))
					{
						// make input folder copy have the same age and timestamps as the original.
						DateTime date = File.GetCreationTimeUtc(e.PropertyValue.Value);
						File.Copy(e.PropertyValue.Value, inputPath, true);
						// The creation time is read before the copy so the copy can be given the
						// original's time.
						File.SetCreationTimeUtc(inputPath, date);
					}
				
					// Set saved property to the EDITOR relative path to the image file.
					e.PropertyValue.Value = Path.Combine(folder, filename);
				}
				
				log.Debug(@"Property {0} changed to {1}", e.PropertyValue.Key, e.PropertyValue.Value);
			}
	
			public void DialogClose(bool saving)
			{
			}
		}
	}
