/*
 * The two states of the map editor: editing or previewing.
 */
namespace GedSite.UserItems
	{
	public enum MapEditorMode
		{
		Edit,
		Preview
		}
	}
