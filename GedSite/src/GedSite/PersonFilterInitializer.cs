/*
 * Fills a PersonFilter with one boolean for each pairing of the four filter groups and the seven
 * output areas, reading each value from the property file. The constructor reads the
 * people.limit-details flag once. Initialize stores the filter and then makes 28 SetFilter calls.
 * Each call maps the group through GetFilterGroup, asks the filter for that mapped group's key,
 * and stores the value it looks up under the original group. Initialize must store the filter
 * first, because SetFilter reads it.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;

namespace GedSite
{
	/// <summary>
	/// Initializes the <see cref="IPersonFilter"/> of each <see cref="Person"/>,
	/// based on the contents of a <see cref="PropertiesContext"/>.
	/// </summary>
	internal class PersonFilterInitializer : IPersonFilterInitializer
	{
		private readonly PropertyFile _file;
		private readonly bool limitDetails;

		private PersonFilter _personFilter;



		public PersonFilterInitializer(PropertiesContext propertiesContext)
		{
			_file = propertiesContext.File;
			// A missing key counts as false, so by default Detail and VitalFacts borrow the
			// settings of LastName and RecordExists, as GetFilterGroup shows.
			limitDetails = _file.GetValueBoolean("people.limit-details", false);
		}



		public void Initialize(PersonFilter personFilter)
		{
			_personFilter = personFilter;
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.PersonPageExists);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.PersonText);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.ListLink);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.ListPerson);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.NameLookup);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.DatabaseSearch);
			SetFilter(PersonFilterGroup.RecordExists, PersonFilterArea.External);

			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.PersonPageExists);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.PersonText);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.ListLink);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.ListPerson);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.NameLookup);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.DatabaseSearch);
			SetFilter(PersonFilterGroup.VitalFacts, PersonFilterArea.External);

			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.PersonPageExists);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.PersonText);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.ListLink);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.ListPerson);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.NameLookup);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.DatabaseSearch);
			SetFilter(PersonFilterGroup.LastName, PersonFilterArea.External);

			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.PersonPageExists);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.PersonText);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.ListLink);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.ListPerson);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.NameLookup);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.DatabaseSearch);
			SetFilter(PersonFilterGroup.Detail, PersonFilterArea.External);
		}

		private void SetFilter(PersonFilterGroup group, PersonFilterArea area)
		{
			// The key is built from the mapped group, but the result is stored under the caller's
			// group. For example, with limitDetails false, Detail for ListLink takes the value of
			// the LastName ListLink key.
			PersonFilterGroup filterGroup = GetFilterGroup(group);
			string key = _personFilter.GetFilterKey(filterGroup, area);
			bool value;
			if (filterGroup == PersonFilterGroup.RecordExists)
			{
				// This is a dummy setting to be consistent - "RecordExists" always has the value "true".
				value = true;
			}
			else
			{
				// A key that is absent from the file gives false for that group in that area.
				value = _file.GetValueBoolean("people." + key, false);
			}

			_personFilter.SetFilter(group, area, value);
		}

		private PersonFilterGroup GetFilterGroup(PersonFilterGroup group)
		{
			// Mapping happens only when details are not limited: VitalFacts then resolves to
			// RecordExists and is always true, and Detail follows LastName.
			if (!limitDetails)
			{
				if (group == PersonFilterGroup.Detail)
				{
					return PersonFilterGroup.LastName;
				}

				if (group == PersonFilterGroup.VitalFacts)
				{
					return PersonFilterGroup.RecordExists;
				}
			}

			return group;
		}
	}
}
