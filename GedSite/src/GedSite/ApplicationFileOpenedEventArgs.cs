/*
 * Carries the path of an opened file and whether it came from a new template; both values are set
 * only by the constructor.
 */
using System;

namespace GedSite;

	sealed class ApplicationFileOpenedEventArgs : EventArgs
	{
		public ApplicationFileOpenedEventArgs ( string filePath , bool isFromNewTemplate )
			{
			FilePath = filePath;
			IsFromNewTemplate = isFromNewTemplate;
			}

		public string FilePath { get ; private set ; }

		public bool IsFromNewTemplate { get ; private set ; }
	}
