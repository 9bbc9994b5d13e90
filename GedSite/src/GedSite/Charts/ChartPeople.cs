/*
 * Holds the people placed on a chart in placement order, along with a dictionary keyed by person
 * ID that keeps only the first entry for each person. Add is the only way entries get in: it
 * detects repeats, marks them as duplicates when SuppressDuplicates is on, and updates the running
 * counts for every entry. Sorting, indexing and enumeration work on the ordered list, while
 * GetMember and Contains look up by ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalnoVia.Genealogy;

namespace GedSite.Charts
	{
	class ChartPeople<T> : IEnumerable<T> where T : ChartPerson
		{
		private readonly Dictionary<int, T> memberDictionary;
		private readonly List<T> memberList;
		private readonly ChartPeopleCounts counts;
		private bool suppressDuplicates;

		public ChartPeople()
			{
			counts = new ChartPeopleCounts();
			memberDictionary = new Dictionary<int, T>();
			memberList = new List<T>();
			}

		public ChartPeopleCounts Counts
			{
			get { return counts; }
			}

		public bool SuppressDuplicates
			{
			get
				{
				return suppressDuplicates;
				}
			set
				{
				suppressDuplicates = value;
				}
			}

		public T this[int index]
			{
			get { return memberList[index]; }
			}

		public T GetMember(Person subject)
			{
			T chartPerson;

			if (memberDictionary.TryGetValue(subject.ID, out chartPerson))
				{
				return (chartPerson);
				}

			return (null);
			}

		/// <summary>
		/// An entry with a null Person goes only into the list. For a repeated ID the dictionary
		/// keeps the first entry; with suppression on, the new entry points at it through Duplicate
		/// and the first is marked IsOriginal. Example: adding person 12 three times with
		/// suppression gives three list entries, one dictionary entry and a duplicate count of 2.
		/// Counts are adjusted for every entry, duplicates included.
		/// </summary>
		public void Add(Chart chart, T chartPerson)
			{
			if (chartPerson.Person != null)
				{
				// See if it is in the dictionary first.
				T found;

				if (memberDictionary.TryGetValue(chartPerson.Person.ID, out found))
					{
					// It is in the dictionary.
					if (SuppressDuplicates)
						{
						counts.IncrementDuplicates();

						chartPerson.Duplicate = found;
						found.IsOriginal = true;
						}
					}
				else
					{
					memberDictionary.Add(chartPerson.Person.ID, chartPerson);
					}
				}

			memberList.Add(chartPerson);
			counts.AdjustCounts(chart, chartPerson.Person, chartPerson.Role, 1);
			}

		/// <summary>
		/// Reorders only the list; the ID lookups are unaffected.
		/// </summary>
		public void Sort(IComparer<T> comparer)
			{
			memberList.Sort(comparer);
			}

		public void Sort(Comparison<T> comparison)
			{
			memberList.Sort(comparison);
			}

		public int Count
			{
			get { return memberList.Count; }
			}

		public bool IsReadOnly
			{
			get { return (false); }
			}

		public int IndexOf(T item)
			{
			return memberList.IndexOf(item);
			}

		public void Clear()
			{
			memberDictionary.Clear();
			memberList.Clear();
			}

		/// <summary>
		/// Matches by person ID rather than by reference, so any entry for the same person counts
		/// as contained.
		/// </summary>
		public bool Contains(T item)
			{
			return memberDictionary.ContainsKey(item.Person.ID);
			}

		public void CopyTo(T[] array, int arrayIndex)
			{
			memberList.CopyTo(array, arrayIndex);
			}

		public IEnumerator<T> GetEnumerator()
			{
			return memberList.GetEnumerator();
			}

		IEnumerator IEnumerable.GetEnumerator()
			{
			return memberList.GetEnumerator();
			}
		}
	}
