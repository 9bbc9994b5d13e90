using System.Text;

namespace GedSite
	{
	/// <summary>
	/// This interface is implemented by all of the mapping services. It is actually
	/// very abstract, only providing methods to generate Javascript and Html around
	/// a bare minimum surface of a static map object.
	/// </summary>
	public interface IMapService
		{
		#region Public Interface
		/// <summary>
		/// A map service writes head scripts once per page, then wraps each map with OpenMap and
		/// CloseMap.
		/// </summary>
		string GetHeadJavascript(UserItemMap parent);
		void OpenMap(UserItemMap parent, System.Text.StringBuilder sb);
		void CloseMap(UserItemMap parent, System.Text.StringBuilder sb);
		void InitializePage(UserItemMap parent, Page page);
		void InitializeSite(UserItemMap parent, OutputContext outputContext);		
		#endregion

		#region Properties
		/// <summary>
		/// Identifies which mapping service an item uses.
		/// </summary>
		string ServiceCode
			{
			get;
			}
		#endregion
		}
	}
