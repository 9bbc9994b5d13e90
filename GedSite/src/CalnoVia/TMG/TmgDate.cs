namespace CalnoVia.TMG;

	/// <summary>
	/// The qualifier of a regular TMG date (position 11 of the date string).
	/// </summary>
	internal enum TmgDateQualifier
	{
		Before = 0,
		Say = 1,
		Circa = 2,
		Exact = 3,
		After = 4,
		Between = 5,
		Or = 6,
		FromTo = 7,
	}

	/// <summary>
	/// A date as TMG stores it in its 30-character date fields.
	/// </summary>
	/// <remarks>
	/// A regular date starts with '1': date 1 as YYYYMMDD, its Old Style (dual year) flag, the
	/// qualifier, date 2 as YYYYMMDD (for between, or and from-to), its Old Style flag and a
	/// question-mark flag, which is not read. Month or day 00 is unknown. An irregular date starts with '0' and holds
	/// free text. A blank field, or a regular date whose date 1 is all zeros, is empty.
	/// </remarks>
	internal sealed class TmgDate
	{
		private const int kRegularLength = 21;

		private TmgDate()
		{
		}

		public bool IsEmpty { get; private set; }
		public bool IsRegular { get; private set; }
		public string Text { get; private set; } = string.Empty;
		public TmgDateQualifier Qualifier { get; private set; } = TmgDateQualifier.Exact;
		public int Year1 { get; private set; }
		public int Month1 { get; private set; }
		public int Day1 { get; private set; }
		public bool OldStyle1 { get; private set; }
		public int Year2 { get; private set; }
		public int Month2 { get; private set; }
		public int Day2 { get; private set; }
		public bool OldStyle2 { get; private set; }

		/// <summary>Gets whether the date has a second date (between, or, from-to).</summary>
		public bool HasDate2 => Qualifier is TmgDateQualifier.Between or TmgDateQualifier.Or or TmgDateQualifier.FromTo;

		/// <summary>
		/// Parses a TMG date field. Values TMG itself never writes (bad digits, a short regular
		/// date) are kept as irregular text so that nothing entered is lost.
		/// </summary>
		public static TmgDate Parse(string? value)
		{
			var date = new TmgDate();
			string text = (value ?? string.Empty).TrimEnd();
			if (text.Length == 0)
			{
				date.IsEmpty = true;
				return date;
			}
			if (text[0] == '0')
			{
				date.Text = text.Substring(1).Trim();
				date.IsEmpty = date.Text.Length == 0;
				return date;
			}
			// Some projects hold a regular date one character short; it is padded with '0'.
			if (text[0] == '1' && text.Length == kRegularLength - 1)
				text += "0";
			if (text[0] != '1' || text.Length < kRegularLength || !IsDigits(text, 1, kRegularLength - 1))
			{
				date.Text = text;
				return date;
			}

			date.IsRegular = true;
			date.Year1 = Number(text, 1, 4);
			date.Month1 = Number(text, 5, 2);
			date.Day1 = Number(text, 7, 2);
			date.OldStyle1 = text[9] == '1';
			date.Qualifier = text[10] <= '7' ? (TmgDateQualifier)(text[10] - '0') : TmgDateQualifier.Exact;
			if (date.HasDate2)
			{
				date.Year2 = Number(text, 11, 4);
				date.Month2 = Number(text, 15, 2);
				date.Day2 = Number(text, 17, 2);
				date.OldStyle2 = text[19] == '1';
			}
			date.IsEmpty = date.Year1 == 0 && date.Month1 == 0 && date.Day1 == 0;
			return date;
		}

		private static bool IsDigits(string text, int start, int length)
		{
			for (int i = start; i < start + length; i++)
			{
				if (text[i] < '0' || text[i] > '9')
					return false;
			}
			return true;
		}

		private static int Number(string text, int start, int length)
		{
			return int.Parse(text.Substring(start, length), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
