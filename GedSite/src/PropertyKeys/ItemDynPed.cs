/*
 * Names box height, box width and introduction settings under item-dyn-ped.
 */
namespace PropertyKeys {
	static class ItemDynPed {
		public const string BoxHeight = "item-dyn-ped.box-height";
		public const string BoxWidth = "item-dyn-ped.box-width";
		public const string Introduction = "item-dyn-ped.introduction";
	}
}
