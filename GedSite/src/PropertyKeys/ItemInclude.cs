/*
 * Names two settings under item-include.: copy-to-include-folder and filepath.
 */
namespace PropertyKeys {
	static class ItemInclude {
		public const string CopyToIncludeFolder = "item-include.copy-to-include-folder";
		public const string Filepath = "item-include.filepath";
	}
}
