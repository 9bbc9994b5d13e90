namespace CalnoVia.TMG;

	/// <summary>
	/// Turns the TMG printer codes in memo, sentence and source text (such as [ITAL:]…[:ITAL],
	/// [BOLD:]…[:BOLD] or [CR:]) into the markup of the output.
	/// </summary>
	public interface IPrinterCodes
	{
		/// <summary>
		/// Returns <paramref name="text"/> with its printer codes replaced by output markup.
		/// </summary>
		string Convert(string text);
	}
