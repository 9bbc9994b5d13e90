namespace CalnoVia.TMG;

	/// <summary>
	/// The settings that steer a TMG conversion, read from the settings file by <see cref="Project"/>.
	/// </summary>
	internal sealed class TmgOptions
	{
		/// <summary>The number of TMG place levels (L1 Addressee … L10 Temple).</summary>
		public const int kPlaceLevels = 10;

		/// <summary>Gets or sets the TMG language whose sentences are used.</summary>
		public string Language { get; set; } = "ENGLISH";

		/// <summary>Gets or sets the TMG language whose tag type labels are used.</summary>
		public string LabelLanguage { get; set; } = "ENGLISH";

		/// <summary>Gets the place levels that are written in place text (index 0 is L1).</summary>
		public bool[] PlaceLevels { get; } = { true, true, true, true, true, true, false, false, false, false };

		/// <summary>Gets or sets whether place text follows the place's style instead of the chosen levels.</summary>
		public bool UsePlaceStyle { get; set; }

		/// <summary>Gets or sets whether text in {single braces} (excluded text) is kept.</summary>
		public bool ShowSingleExcluded { get; set; }

		/// <summary>Gets or sets whether text in {{double braces}} is kept.</summary>
		public bool ShowDoubleExcluded { get; set; }

		/// <summary>Gets or sets whether tag memos are left out.</summary>
		public bool SuppressMemo { get; set; }

		/// <summary>Gets or sets whether the memo of a person's primary name is left out.</summary>
		public bool SuppressPrimaryNameMemo { get; set; }

		/// <summary>Gets or sets whether citations marked excluded are kept.</summary>
		public bool ExcludedCitations { get; set; }

		/// <summary>Gets or sets whether the tag types' role sentences are used.</summary>
		public bool UseGlobalSentence { get; set; } = true;

		/// <summary>Gets or sets whether the participants' own sentences are used.</summary>
		public bool UseLocalSentence { get; set; } = true;
	}
