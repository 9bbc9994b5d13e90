namespace GedSite.Charts
	{
	/// <summary>
	/// Describes the role of an individual in a Pedigree, Descendants, or Relationship
	/// chart.
	/// </summary>
	internal enum ChartRole
		{
		/// <summary>
		/// Parent is the generic role; the pedigree chart uses Father and Mother and the descendant
		/// chart uses Subject, Spouse and Child.
		/// </summary>
		Parent,
		Father,
		Mother,
		Subject,
		Spouse,
		Child,
		/// <summary>
		/// A person on the line between the relationship chart's subjects.
		/// </summary>
		Unknown
		}
	/// <summary>
	/// IOverlays appear within Pedigrees, Descendant, Fan and Relationship charts. Box
	/// charts don't contain overlays. Always use the constructor to configure the Chart
	/// overlay.
	/// </summary>
	internal interface IOverlay
		{
		void Initialize(CalnoVia.Properties.PropertiesContext propertiesContext);
		/// <summary>
		/// Returning an empty string means no overlay text for this person and role.
		/// </summary>
		string GetValue(CalnoVia.Genealogy.Person subject, ChartRole role);
		}
	}
