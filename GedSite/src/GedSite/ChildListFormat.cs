/*
 * Child list layout flags; each value is a distinct bit, so formats can be combined with bitwise
 * OR.
 */
using System;

namespace GedSite
	{
	[Flags]
	public enum ChildListFormat
		{
		Default= 1,
		Grid= 2,
		List= 4,
		Numbered= 16,
		}
	}
