namespace GedSite;

/// <summary>
/// Where an exhibit is shown, which also decides its handler: a value that includes Embed puts the
/// exhibit itself on the page, any other value writes a link to its own exhibit page. Scale and
/// Junction are extra flags; Bio, Timeline, Journal, Tag and Source are compared as whole values.
/// </summary>
[Flags]
public enum ExhibitPage
{
    None = 0,
    Embed = 0x1,
    Scale = 0x2,
    Junction = 0x4,
    Iteration = 0x10,
    BeforeYourCitationIsPending = 0x20,
    Embedded = 0x40 | Embed,
    Event = 0x80 | Embed,
    GoesAfterYourCitation = 0x100 | Embed,
    TagSet = 0x200 | Embed,
    TagSetThumbnail = 0x400 | Embed,
    TagSetImage = 0x800 | Embed,
    TagSetVideo = 0x1000 | Embed,
    Bio = 0x2000 | Embed,
    Timeline = 0x4000 | Embed,
    Journal = 0x8000 | Embed,
    Tag = 0x10000 | Embed,
    Source = 0x20000 | Embed,
}
