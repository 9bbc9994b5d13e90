/*
 * Holds one user style read from a settings section: a description, an enabled flag, a selector
 * and an ordered list of name/value pairs that the converters number and write out in the order
 * they were added.
 */
using System.Collections.Generic;

namespace GedSite.SDF
{
	internal sealed class SsUserStyle
	{
		private readonly List<SsUserStyleParameter> _parameters;

		public SsUserStyle()
		{
			_parameters = new ();
			Selector = string.Empty;
			Description = string.Empty;
		}

		public string Description { get; set; }

		public string Enabled { get; set; }

		public List<SsUserStyleParameter> Parameters => _parameters;

		public string Selector { get; set; }

		/// <summary>
		/// Both add methods append the same kind of pair, and duplicate names are kept.
		/// </summary>
		public void AddProperty(string name, string value)
		{
			_parameters.Add(new SsUserStyleParameter(name, value));
		}

		public void AddParameterText(string name, string value)
		{
			_parameters.Add(new SsUserStyleParameter(name, value));
		}
	}

	internal sealed class SsUserStyleParameter
	{
		public SsUserStyleParameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }

		public string Value { get; }
	}
}
