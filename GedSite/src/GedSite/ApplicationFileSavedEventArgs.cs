/*
 * Carries the path of a saved file and whether it was a Save As; both values are set only by the
 * constructor.
 */
using System;

namespace GedSite;

	sealed class ApplicationFileSavedEventArgs : EventArgs
	{
		public ApplicationFileSavedEventArgs ( string filePath , bool isSaveAs )
			{
			FilePath = filePath;
			IsSaveAs = isSaveAs;
			}

		public string FilePath { get ; private set ; }

		public bool IsSaveAs { get ; private set ; }
	}
