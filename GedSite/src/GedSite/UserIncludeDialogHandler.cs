	using System;
	using System.IO;
	using System.Reflection;
	using CalnoVia.Properties;
	using CalnoVia.PropertyControls;
	using CalnoVia.Text;
	using CalnoVia.Utility;
	
	namespace GedSite
	{
	   /// <summary>
	   /// user-include Dialog Handler
	   /// </summary>		
		public sealed class UserIncludeDialogHandler : IGroupDialogHandler
		{
			private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
	
			private readonly PropertiesContext _pc;
			private readonly string _sectionName;
	
			/// <summary>
			/// The copy waits until the dialog closes with a save, so cancelling never copies a
			/// file.
			/// </summary>
			bool _fileChanged;
			string _filePath;
			
			public UserIncludeDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
			{
				_pc = propertiesContext;
				_sectionName = propertiesContext.GetName(key);
			}
	
			public bool CanSave()
			{
				return true;
			}
	
			public void DialogOpen()
			{
			}
	
			public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
			{
				if (e.PropertyValue.Key.EqualsIgnoreCase(@"item-include.filepath"))
				{
					// mark filepath to be copied to include folder at dialog close.
					_fileChanged = true;
					_filePath = e.PropertyValue.Value;
					string filename = Path.GetFileName(_filePath);
					
					// initialize the title from the section name and the filename.
					var pc = _pc.PropertiesControl as PropertiesControl;
					// Choosing a new file overwrites any title the user typed, for example "Header
					// notes.htm".
					pc.SetPropertyValue(@"item.title", _sectionName + @" " + filename);
				}
				else if (e.PropertyValue.Key.EqualsIgnoreCase(@"item-include.copy-to-include-folder"))
				{
					if (e.PropertyValue.Value.Equals(@"1"))
					{
						// if full path of existing file is not in the editor pages/include folder then mark file to be copied at dialog close.
						var pc = _pc.PropertiesControl as PropertiesControl;
						string filePath = pc.GetValueString(@"item-include.filepath");
						string inputFolderPath = _pc.Paths.InputFolder(GedSitePaths.IncludeFolderName);
						// Files already under the input include folder are not marked again; this
						// check is case sensitive and compares only the prefix.
						if (!filePath.StartsWith(inputFolderPath))
						{
							_fileChanged = true;
							_filePath = filePath;
						}
					}
				}
			}
	
			public void DialogClose(bool saving)
			{
				if (saving && _fileChanged)
				{
					var pc = _pc.PropertiesControl as PropertiesControl;
					// The checkbox is read again at close, so clearing it after picking a file
					// cancels the copy.
					if (pc.GetValueBoolean(@"item-include.copy-to-include-folder"))
					{
						CopyToIncludeFolder(_filePath);
					}
				}
			}
	
			void CopyToIncludeFolder(string filePath)
			{
				// copy the source file to the solution include folder.
				string filename = Path.GetFileName(filePath);
				string inputFolderPath = _pc.Paths.InputFolder(GedSitePaths.IncludeFolderName);
				string includeFilePath = Path.Combine(inputFolderPath, filename);
				Directory.CreateDirectory(inputFolderPath);
				// Unlike the image handlers, this comparison is case sensitive.
				if (!includeFilePath.Equals(filePath))
				{
					log.Info($"Copying '{filePath}' to '{includeFilePath}'");
				
					// make output folder copy have the same age and timestamp as the original.
					DateTime date = File.GetCreationTimeUtc(filePath);
					File.Copy(filePath, includeFilePath, true);
					File.SetCreationTimeUtc(includeFilePath, date);
				}
			
			   string editorFolderPath = Path.Combine(GedSitePaths.IncludeFolderName, filename);
			   // Whether or not a copy was made, the stored path becomes relative to the include
			   // folder, so it depends on the file having been copied there.
			   _pc.File.SetPropertyValue(_pc.ParentElement, @"item-include.filepath", editorFolderPath);
			}
		}
	}
