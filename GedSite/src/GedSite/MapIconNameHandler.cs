/*
 * Turns a map-icon file path into a display name, or returns an empty string when the file name
 * does not start with mapicon- (in any letter case).
 */
using CalnoVia.Properties;
using CalnoVia.Text;
using System.IO;

namespace GedSite
{
    public class MapIconNameHandler : IPropertyFilenameHandler
    {
        private LowerCaseFollowingLetter _lcfl;

        public string Transform(string filepath)
        {
            string name = Path.GetFileNameWithoutExtension(filepath);
            if (!name.StartsWithIgnoreCase("mapicon-"))
            {
                return string.Empty;
            }

            if (_lcfl == null)
            {
                _lcfl = new LowerCaseFollowingLetter(string.Empty, false);
            }

            // For mapicon-full-red-pin.png this yields "red pin" before the case change. Every
            // "full-" is removed, not just a leading one.
            name = name.Substring("mapicon-".Length);
            name = name.Replace("full-", string.Empty);
            name = name.Replace('-', ' ');
            name = _lcfl.ChangeCase(name);

            return name;
        }
    }
}
