/*
 * Where a name icon is placed, plus combinable bit flags naming the contexts in which a name
 * appears.
 */
using System;

namespace GedSite
	{
	enum NameIconPosition
		{
		AfterName,
		BeforeName
		}
	
	[Flags]
	enum NameIconContext
		{
		None= 0,
		SubjectName= 0x1,
		ParentName= 0x2,
		ChildName= 0x4,
		IndexName= 0x8,
		}
	}
