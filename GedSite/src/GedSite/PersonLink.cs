using CalnoVia.Genealogy;

namespace GedSite
{
	/// <summary>
	/// Resolves a <see cref="Person"/> reference to a URL.
	/// </summary>
	public sealed class PersonLink : IPersonHRef
	{
		private const string kUrlFormat = "../g{0}/p{1}.htm#i{2}";
		private const string kUrlWithoutGroupFormat = "p{0}.htm#i{1}";
		private const string kUrlWithoutPageFormat = "#i{0}";
		private const string kPageUrlFormat = "../g{0}/p{1}.htm";
		private const string kPageUrlWithoutGroupFormat = "p{0}.htm";
		
		private const string kGroupPathFormat = "{0}\\g{1}";
		private const string kPagePathFormat = "{0}\\g{1}\\p{2}.htm";
		private const string kLinkFormat = "<a href=\"{0}\">{1}</a>";

		private readonly OutputContext _oc;
		private readonly PersonPageGroups _personPageGroups;
		private readonly string _outputFolderPath;



		/// <summary>
		/// Initializes a new instance of the PersonLink class.
		/// </summary>
		public PersonLink(OutputContext outputContext, string outputFolderPath)
		{
			_oc = outputContext;
			_outputFolderPath = outputFolderPath;
			_personPageGroups = outputContext.PersonPageGroups;
		}



		/// <summary>
		/// Gets the path of the file containing a person's HTML text data.
		/// </summary>
		public string GetPagePathByPersonID(int id)
		{
			PersonGroupAndPage groupAndPage = _personPageGroups.GetLocation(id);
			return string.Format(kPagePathFormat, _outputFolderPath, groupAndPage.Group.ToString(), groupAndPage.Page.ToString());
		}

		/// <summary>
		/// Gets the path of a person's group folder.
		/// </summary>
		public string GetGroupPathByPersonID(int id)
		{
			PersonGroupAndPage groupAndPage = _personPageGroups.GetLocation(id);
			return string.Format(kGroupPathFormat, _outputFolderPath, groupAndPage.Group.ToString());
		}

		/// <summary>
		/// Gets the person HRef and a name.
		/// </summary>
		public string GetHRef(int id)
		{
			return GetHRef(_oc.CurrentPersonPage, id);
		}
		
		/// <summary>
		/// Gets an HRef.
		/// </summary>
		public string GetHRef(PersonGroupAndPage currentPersonLocation, int id)
		{
			Person person;
			if (!Database.People.TryGetItem(id, out person))
			{
				return string.Empty;
			}

			// These people have no page to link to, so callers get an empty string and
			// GetLinkOrName shows plain text.
			if (person.Included != PersonIncluded.Included)
			{
				// Pretend the person doesn't exist if their name is not displayed anywhere else.
				return string.Empty;
			}

			PersonGroupAndPage personLocation = _personPageGroups.GetLocation(id);

			// Same page gives only the anchor, e.g. "#i42"; same group gives "p7.htm#i42";
			// otherwise "../g3/p7.htm#i42", relative to a page inside a group folder.
			if (personLocation.Page == currentPersonLocation.Page)
			{
				return string.Format(kUrlWithoutPageFormat, id.ToString());
			}

			if (personLocation.Group == currentPersonLocation.Group)
			{
				return string.Format(kUrlWithoutGroupFormat, personLocation.Page.ToString(), id.ToString());
			}

			return string.Format(kUrlFormat, personLocation.Group.ToString(), personLocation.Page.ToString(), id.ToString());
		}

		/// <summary>
		/// Always includes the group folder, for pages outside the current person page.
		/// </summary>
		public string GetFullHRef(int id)
		{
			Person person;
			if (!Database.People.TryGetItem(id, out person))
			{
				return string.Empty;
			}

			if (person.Included != PersonIncluded.Included)
			{
				// Pretend the person doesn't exist if their name is not displayed anywhere else.
				return string.Empty;
			}

			PersonGroupAndPage personLocation = _personPageGroups.GetLocation(id);

			return 
				string.Format(kUrlFormat, personLocation.Group.ToString(), personLocation.Page.ToString(), id.ToString());
		}

		/// <summary>
		/// Gets the page HRef.
		/// </summary>
		public string GetPageHRef(int currentPageNumber, int targetPageNumber)
		{
			// Same group gives "p7.htm", otherwise "../g3/p7.htm".
			int currentGroup = _personPageGroups.GetGroupNumberByPageNumber(currentPageNumber);
			int targetGroup = _personPageGroups.GetGroupNumberByPageNumber(targetPageNumber);

			if (currentGroup == targetGroup)
			{
				return string.Format(kPageUrlWithoutGroupFormat, targetPageNumber.ToString());
			}

			return string.Format(kPageUrlFormat, targetGroup.ToString(), targetPageNumber.ToString());
		}

		/// <summary>
		/// Gets a link to the person, or the person's name if the person should not be included in the database.
		/// </summary>
		public string GetLinkOrName(int id, string name)
		{
			// Falls back to the plain name when the person has no linkable page.
			string href = GetHRef(_oc.CurrentPersonPage, id);
			if (!string.IsNullOrEmpty(href))
			{
				return string.Format(kLinkFormat, href, name);
			}

			return name;
		}
	}
}
