/*
 * Accepts a string only when every character is an ASCII letter, digit, hyphen, underscore or
 * period; an empty string passes because the loop never runs.
 */
using CalnoVia.Properties;

namespace GedSite
{
    public sealed class AnchorCodeValidator
        :
            IPropertyValidator
    {
        private const string validCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_.";

        public bool IsValid(string value)
        {
            for (var i = 0; i < value.Length; i++)
            {
                if (validCharacters.IndexOf(value[i]) == -1)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
