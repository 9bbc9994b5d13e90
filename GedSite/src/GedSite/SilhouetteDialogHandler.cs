/*
 * Handles the silhouette item dialog. Only a change to the image property does anything. The
 * chosen file is copied into a subfolder of the input folder under a web-safe name, the property
 * is rewritten to the relative path, and the item title is filled with the file name if it is
 * empty. Saving is always allowed, and the other dialog hooks do nothing.
 */
using System;
using System.IO;
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite
{
    public sealed class SilhouetteDialogHandler : IGroupDialogHandler
    {
        private static readonly ILogger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod());

        private readonly PropertiesContext _pc;

        public SilhouetteDialogHandler(PropertiesContext propertiesContext, string key, bool newItem)
        {
            _pc = propertiesContext;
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
            if (e.PropertyValue.Key.Equals("pe-item-silhouette.image"))
            {
                string fileName = WebSafeFileName.SafeName(Path.GetFileName(e.PropertyValue.Value));
                string subfolder =_pc.Paths.GetSubfolder(e.PropertyValue.Value);
                // An image with no recognised subfolder goes into the user images folder.
                if (subfolder.IsNullOrEmpty())
                    subfolder = GedSitePaths.UserImagesFolderName;
                string newSubfolder = Path.Combine(_pc.Paths.InputFolder(), subfolder);
                string newFileName = Path.Combine(newSubfolder, fileName);
                Directory.CreateDirectory(newSubfolder);
                // If the image already sits at the target path (compared ignoring case), nothing
                // is copied. Otherwise it is copied over any existing file, and the source's
                // creation time is kept on the copy.
                if (!newFileName.Equals(e.PropertyValue.Value, StringComparison.OrdinalIgnoreCase))
                {
                    DateTime ct = File.GetCreationTimeUtc(e.PropertyValue.Value);
                    File.Copy(e.PropertyValue.Value, newFileName, true);
                    File.SetCreationTimeUtc(newFileName, ct);
                }
                // The stored value becomes subfolder plus safe file name, relative to the input
                // folder.
                e.PropertyValue.Value = Path.Combine(subfolder, fileName);
                if (((PropertiesControl)_pc.PropertiesControl).GetValueString("item.title").IsNullOrEmpty())
                    ((PropertiesControl)_pc.PropertiesControl).SetPropertyValue("item.title", fileName);
            }

            // Every property change is logged, including changes this handler ignores.
            log.Debug("Property {0} changed to {1}", e.PropertyValue.Key, e.PropertyValue.Value);
        }

        public void DialogClose(bool saving)
        {
        }
    }
}
