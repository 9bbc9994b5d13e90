namespace CalnoVia.Collections;

/// <summary>
/// Holds the CalnoVia.Collections namespace, which Map/EventsItem.cs and
/// PersonEntryDescendantLineage.cs import; no member they call lives here.
/// </summary>
internal static class CollectionsNamespace
{
}
