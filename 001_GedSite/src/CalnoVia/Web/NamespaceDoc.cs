namespace CalnoVia.Web;

/// <summary>
/// CalnoVia.Web is imported by page makers (UserItemDynamicPedigree) and holds nothing they use;
/// this type only makes the namespace exist so their using line compiles.
/// </summary>
internal static class NamespaceDoc
{
}
