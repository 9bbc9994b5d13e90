using System;
using System.IO;
using System.Reflection;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using CalnoVia.Text;

namespace GedSite
{
   /// <summary>
   /// user-image-name Dialog Handler
   /// </summary>		
	public sealed class UserImageDialogHandler : IGroupDialogHandler
	{
		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

		private readonly PropertiesContext _pc;
	
		public UserImageDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
		{
			_pc = propertiesContext;	
			
			// Run before the controls exist, so it reads and writes the element directly and not
			// the controls.
			GetCaptionFromImage(false);
		}

		public bool CanSave()
		{
			return true;
		}

		void GetCaptionFromImage(bool controlsLoaded)
		{
			string path = _pc.File.GetValueString(_pc.ParentElement, @"item.image");
			if (!string.IsNullOrEmpty(path))
			{
				string input = Path.Combine(_pc.Paths.InputFolder(), path);
				GetCaptionFromImage(input, controlsLoaded);
			}
		}
		
		void GetCaptionFromImage(string imageFilePath, bool controlsLoaded)
		{
  			// The embedded caption replaces the current caption only when use-embedded-caption is
  			// on and the file exists; otherwise the caption is left as it is.
  			if (GetUseEmbeddedCaption(controlsLoaded))
			{
				if (File.Exists(imageFilePath))
				{
					var meta = new ImageMetadata(imageFilePath);
					// After the dialog is loaded, the control has to be updated so the user sees
					// the caption; writing only to the file would not show it.
					if (controlsLoaded)
					{
						((PropertiesControl)_pc.PropertiesControl).SetPropertyValue(@"item.image-caption", meta.Caption);
					}
					else
					{
						_pc.File.SetPropertyValue(_pc.ParentElement, @"item.image-caption", meta.Caption);
					}					
				}
			}
		}
		
		bool GetUseEmbeddedCaption(bool controlsLoaded)
		{
			if (controlsLoaded)
				return ((PropertiesControl)_pc.PropertiesControl).GetValueBoolean(@"item.use-embedded-caption");
			
			return _pc.File.GetValueBoolean(_pc.ParentElement, @"item.use-embedded-caption", false);
		}
		
		public void DialogOpen()
		{
		}

		public void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if (e.PropertyValue.Key.Equals(@"item.image"))
			{
				// The value is replaced with the path relative to the input folder, and the caption
				// is read from the copy there.
				e.PropertyValue.Value = CopyToInputFolder(_pc, e.PropertyValue.Value);
				GetCaptionFromImage(Path.Combine(_pc.Paths.InputFolder(), e.PropertyValue.Value), true);
			}
			else if (e.PropertyValue.Key.Equals(@"item.use-embedded-caption"))
			{
				// Turning the option on reloads the caption from the saved image path; turning it
				// off leaves the caption as it is.
				GetCaptionFromImage(true);
			}
	
			log.Debug(@"Property {0} changed to {1}", e.PropertyValue.Key, e.PropertyValue.Value);
		}

      /// <summary>
      /// Copy an image file to the input folder.
      /// </summary>
      /// <param name="pc">Properties context.</param>
      /// <param name="filepath">Path of the image file.</param>
      /// <returns>The path of the copy relative to the input folder.</returns>
      public static string CopyToInputFolder(PropertiesContext pc, string filepath)
      {
         // Copy image file as entered to same relative folder location as the original.
         string filename = WebSafeFileName.SafeName(Path.GetFileName(filepath));
         string folder = pc.Paths.GetSubfolder(filepath);
         if (folder.IsNullOrEmpty())
            folder = GedSitePaths.UserImagesFolderName;
         
         string inputSubfolder = Path.Combine(pc.Paths.InputFolder(), folder);
         string inputPath = Path.Combine(inputSubfolder, filename);
         Directory.CreateDirectory(inputSubfolder);
         // Same-path check ignores case, so picking a file already in place does not copy it onto
         // itself.
         if (!inputPath.Equals(filepath, StringComparison.OrdinalIgnoreCase))
         {
            // make input folder copy have the same age and timestamps as the original.
            DateTime date = File.GetCreationTimeUtc(filepath);
            File.Copy(filepath, inputPath, true);
            File.SetCreationTimeUtc(inputPath, date);
         }
         
         // Set saved property to the EDITOR relative path to the image file.
         return Path.Combine(folder, filename);         
      }

		public void DialogClose(bool saving)
		{
		}
	}
}
