namespace CalnoVia.Include;

/// <summary>
/// CalnoVia.Include is imported by page makers (PersonPageMakerAsync) and holds nothing they use;
/// this type only makes the namespace exist so their using line compiles.
/// </summary>
internal static class NamespaceDoc
{
}
