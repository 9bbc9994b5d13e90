using CalnoVia.Genealogy;
using CalnoVia.VariableFormatter;

namespace CalnoVia.RootsMagic;

/// <summary>
/// Makes formatters from the RootsMagic source templates of the data file, read with the RootsMagic template parser.
/// </summary>
public sealed class SourceTemplateMaker : SourceTemplateMakerBase
{
	public SourceTemplateMaker(Parser parser, DateFormatterContext dateFormatterContext) : base(parser, dateFormatterContext)
	{
	}

	public override string Application => "RootsMagic";
}
