using CalnoVia.VariableFormatter;

namespace CalnoVia.Genealogy;

public partial interface IRoleTemplate
{
	List<IEmitter> GetItems(Parser parser);
}

public sealed partial class RoleTemplate
{
	private Parser? _parser;
	private List<IEmitter>? _items;

	/// <summary>
	/// The template parsed by the parser; kept until a different parser asks.
	/// </summary>
	public List<IEmitter> GetItems(Parser parser)
	{
		if (_items == null || !ReferenceEquals(parser, _parser))
		{
			_items = parser.ParseFormat(Template);
			_parser = parser;
		}
		return _items;
	}
}
