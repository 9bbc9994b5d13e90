using CalnoVia.Genealogy;
using CalnoVia.VariableFormatter;

namespace CalnoVia.FamilyHistorian;

/// <summary>
/// Makes formatters from the Family Historian source templates of the data file, read with the Family Historian template parser.
/// </summary>
public sealed class SourceTemplateMaker : SourceTemplateMakerBase
{
	public SourceTemplateMaker(Parser parser, DateFormatterContext dateFormatterContext) : base(parser, dateFormatterContext)
	{
	}

	public override string Application => "Family Historian";
}
