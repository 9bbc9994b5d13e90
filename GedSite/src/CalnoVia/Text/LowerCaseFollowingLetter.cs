using System.Text;

namespace CalnoVia.Text;

/// <summary>
/// Lower-cases every letter that follows another letter, so "RED PIN" becomes "Red Pin".
/// </summary>
public class LowerCaseFollowingLetter
{
    private readonly string _letters;
    private readonly bool _upperCaseWordStart;

    /// <param name="letters">Other characters that count as letters, so the letter after them is
    /// lower-cased too (e.g. "'" makes "O'NEIL" "O'neil").</param>
    /// <param name="upperCaseWordStart">Also upper-cases the first letter of each word.</param>
    public LowerCaseFollowingLetter(string letters, bool upperCaseWordStart)
    {
        _letters = letters ?? string.Empty;
        _upperCaseWordStart = upperCaseWordStart;
    }

    public string ChangeCase(string name)
    {
        if (string.IsNullOrEmpty(name))
            return name;
        var sb = new StringBuilder(name.Length);
        bool afterLetter = false;
        foreach (char c in name)
        {
            if (char.IsLetter(c))
            {
                if (afterLetter)
                    sb.Append(char.ToLower(c));
                else
                    sb.Append(_upperCaseWordStart ? char.ToUpper(c) : c);
                afterLetter = true;
            }
            else
            {
                sb.Append(c);
                afterLetter = _letters.IndexOf(c) >= 0;
            }
        }
        return sb.ToString();
    }
}
