using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.Cards
	{
	/// <summary>The context of an output pass. As we evaluate the cards we need to know the
	/// subject, participant, and tag in order to determine if an item should be rendered. </summary>
	/// <remarks>
	/// This context also includes other internal state that is required when evaluating
	/// a card item.
	/// </remarks>
	internal sealed class CardContext
		{
		/// <summary>
		/// All fields are set once in the constructor, so one context describes a single
		/// participant and tag for the whole pass over the card items.
		/// </summary>
		readonly OutputContext			_outputContext;
		readonly PersonEntrySubject		_subject;
		readonly Participant			_participant;
		readonly Tag					_tag;
		readonly HtmlBuilder			_html;

		public OutputContext OutputContext	{ get { return _outputContext; } }
		public PersonEntrySubject Subject	{ get { return _subject; } }
		public Participant Participant		{ get { return _participant; } }
		public Tag Tag						{ get { return _tag; } }
		public HtmlBuilder Html				{ get { return _html; } }
	
		public CardContext(OutputContext outputContext, 
					PersonEntrySubject subject, 
					Participant participant, 
					Tag tag, 
					HtmlBuilder html)
			{
			_outputContext= outputContext;
			_subject= subject;
			_participant= participant;
			_tag= tag;
			_html= html;
			}
		}
	}
