/*
 * A delegate that decides whether an exhibit reference passes, and an interface that exposes one.
 */
namespace GedSite.ExhibitHandlers
	{
	delegate bool ExhibitPredicate(ExhibitReference reference);

	internal interface IExhibitPredicate
		{
		ExhibitPredicate Filter { get; }
		}
	}
