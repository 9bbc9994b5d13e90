/*
 * One placement of a person on a chart: the person, the role and sponsor it was placed with, its
 * generation, its anchor number and an optional marriage event. ChartPeople.Add fills Duplicate
 * and IsOriginal, so a repeated person points at its first placement and that first placement is
 * flagged as having copies.
 */
using System.Diagnostics;
using System.Text;
using CalnoVia.Genealogy;

namespace GedSite.Charts
	{
	[DebuggerDisplay("{DebuggerValue,nq}")]
	class ChartPerson
		{
		private Person person;
		private ChartRole role;
		private ChartPerson sponsor;

		private int generation;
		private int anchor;

		private TagEvent marriage;

		private ChartPerson _duplicate = null;
		private bool _isOriginal = false;

		public ChartPerson(Person person, ChartRole role, ChartPerson sponsor, int generation, int anchor)
			{
			Person = person;
			Role = role;
			Sponsor = sponsor;
			Generation = generation;
			Anchor = anchor;
			}

		public Person Person
			{
			get
				{
				return person;
				}
			protected set
				{
				person = value;
				}
			}

		public ChartRole Role
			{
			get
				{
				return role;
				}
			protected set
				{
				role = value;
				}
			}

		public ChartPerson Sponsor
			{
			get
				{
				return sponsor;
				}
			protected set
				{
				sponsor = value;
				}
			}

		public int Generation
			{
			get
				{
				return generation;
				}
			protected set
				{
				generation = value;
				}
			}

		public int Anchor
			{
			get
				{
				return anchor;
				}
			protected set
				{
				anchor = value;
				}
			}

		public TagEvent Marriage
			{
			get
				{
				return marriage;
				}
			set
				{
				marriage = value;
				}
			}

		/// <summary>
		/// True once Duplicate is set, as ChartPeople.Add does for a repeat.
		/// </summary>
		public bool IsDuplicate
			{
			get
				{
				return (Duplicate != null);
				}
			}

		public ChartPerson Duplicate
			{
			get
				{
				return _duplicate;
				}
			set
				{
				this._duplicate = value;
				}
			}

		public bool IsOriginal
			{
			get
				{
				return (_isOriginal);
				}
			set
				{
				_isOriginal = value;
				}
			}

		/// <summary>
		/// For a person with ID 12 this reads "ID=12 " followed by the formatted name, if there is
		/// one; a placement without a person shows the class name instead.
		/// </summary>
		protected virtual string DebuggerValue
			{
			get
				{
				if (Person != null)
					{
					StringBuilder sb = new StringBuilder();

					sb.Append($"ID={Person.ID} ");
					Person.Name?.Format(sb);

					return (sb.ToString());
					}

				return (GetType().Name);
				}
			}
		}
	}
