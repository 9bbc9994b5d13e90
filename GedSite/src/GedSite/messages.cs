/*
 * Small interfaces for separate roles: adding anchors under a parent link, building a page on a
 * background worker, emitting person list columns as heading and data cells across several rows,
 * and changing the theme.
 */
namespace GedSite
	{
	public interface IAnchorSource
		{
		void AddAnchors(AnchorManager anchors, string parentHRef);
		}

	internal interface IPageItem
		{
		void MakePage(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e);
		}

	internal interface ILopItem
		{
		void Initialize(OutputContext outputContext, System.Xml.XmlElement item, int firstColumn);
		int ColCount { get; }
		void AddHeadingCells(CalnoVia.Html.HtmlBuilder html);
		bool GetDataCells(CalnoVia.Genealogy.Person person);
		bool HasHeadingCells();
		int RowCount { get; }
		void AddDataCells(CalnoVia.Html.HtmlBuilder html, int currentRow, int rowCount);
		}

	internal interface IThemeHost
		{
		void ChangeTheme();
		}
	}
