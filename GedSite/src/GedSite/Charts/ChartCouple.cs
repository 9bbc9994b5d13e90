using System;

namespace GedSite.Charts
{
	/// <summary>
	/// Sort key for lines of descent: compared by subject id, then by partner id. ListsSort relies
	/// on this to group lines sharing ancestors.
	/// </summary>
	internal class ChartCouple : IComparable<ChartCouple>
	{
		public ChartCouple(int subjectID, int partnerID)
		{
			this.SubjectID = subjectID;
			this.PartnerID = partnerID;
		}

		/// <summary>Gets and sets the subject we are tracing.</summary>
		public int SubjectID { get; private set; }

		/// <summary>Gets and sets the subject's partner.</summary>
		public int PartnerID { get; set; }

		/// <summary>Implements IComparable.CompareTo</summary>
		public int CompareTo(ChartCouple other)
		{
			int result = SubjectID.CompareTo(other.SubjectID);
			if (result != 0)
				return result;

			result = PartnerID.CompareTo(other.PartnerID);
			return result;
		}

		/// <summary>Implements ToString.</summary>
		/// <returns>the object as a string</returns>
		public override string ToString()
		{
			return $"[{SubjectID},{PartnerID}]";
		}
	}
}
