using System.Text;

namespace GedSite.Gedcom;

/// <summary>
/// Turns ANSEL (ANSI Z39.47, the GEDCOM default character set) into Unicode. ANSEL writes a
/// combining diacritic before its letter, Unicode after it; the result is composed (NFC).
/// </summary>
public static class AnselDecoder
{
	private static readonly Dictionary<byte, char> spacing = new()
	{
		[0xA1] = '\u0141', [0xA2] = '\u00D8', [0xA3] = '\u0110', [0xA4] = '\u00DE', [0xA5] = '\u00C6', [0xA6] = '\u0152',
		[0xA7] = '\u02B9', [0xA8] = '\u00B7', [0xA9] = '\u266D', [0xAA] = '\u00AE', [0xAB] = '\u00B1', [0xAC] = '\u01A0',
		[0xAD] = '\u01AF', [0xAE] = '\u02BC', [0xB0] = '\u02BB', [0xB1] = '\u0142', [0xB2] = '\u00F8', [0xB3] = '\u0111',
		[0xB4] = '\u00FE', [0xB5] = '\u00E6', [0xB6] = '\u0153', [0xB7] = '\u02BA', [0xB8] = '\u0131', [0xB9] = '\u00A3',
		[0xBA] = '\u00F0', [0xBC] = '\u01A1', [0xBD] = '\u01B0', [0xBE] = '\u25A1', [0xBF] = '\u25A0', [0xC0] = '\u00B0',
		[0xC1] = '\u2113', [0xC2] = '\u2117', [0xC3] = '\u00A9', [0xC4] = '\u266F', [0xC5] = '\u00BF', [0xC6] = '\u00A1',
		[0xC7] = '\u00DF', [0xC8] = '\u20AC', [0xCD] = '\u0065', [0xCE] = '\u006F', [0xCF] = '\u00DF',
	};

	private static readonly Dictionary<byte, char> combining = new()
	{
		[0xE0] = '\u0309', [0xE1] = '\u0300', [0xE2] = '\u0301', [0xE3] = '\u0302', [0xE4] = '\u0303', [0xE5] = '\u0304',
		[0xE6] = '\u0306', [0xE7] = '\u0307', [0xE8] = '\u0308', [0xE9] = '\u030C', [0xEA] = '\u030A', [0xEB] = '\uFE20',
		[0xEC] = '\uFE21', [0xED] = '\u0315', [0xEE] = '\u030B', [0xEF] = '\u0310', [0xF0] = '\u0327', [0xF1] = '\u0328',
		[0xF2] = '\u0323', [0xF3] = '\u0324', [0xF4] = '\u0325', [0xF5] = '\u0333', [0xF6] = '\u0332', [0xF7] = '\u0326',
		[0xF8] = '\u031C', [0xF9] = '\u032E', [0xFA] = '\uFE22', [0xFB] = '\uFE23', [0xFE] = '\u0313',
	};

	public static string Decode(byte[] bytes) => Decode(bytes, 0, bytes.Length);

	public static string Decode(byte[] bytes, int index, int count)
	{
		StringBuilder sb = new(count);
		List<char> pending = new();
		for (int i = index; i < index + count; i++)
		{
			byte b = bytes[i];
			if (combining.TryGetValue(b, out char mark))
			{
				pending.Add(mark);
				continue;
			}
			char c = b < 0x80 ? (char)b : spacing.TryGetValue(b, out char s) ? s : '\uFFFD';
			sb.Append(c);
			// The marks that came before the letter follow it in Unicode. A mark before a line end
			// is kept on its own.
			if (pending.Count > 0)
			{
				if (c is '\r' or '\n')
					sb.Insert(sb.Length - 1, pending.ToArray());
				else
					sb.Append(pending.ToArray());
				pending.Clear();
			}
		}
		sb.Append(pending.ToArray());
		return sb.ToString().Normalize(NormalizationForm.FormC);
	}
}
