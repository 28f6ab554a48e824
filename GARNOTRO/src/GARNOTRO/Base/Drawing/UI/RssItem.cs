/*
 * Carries a title, a URL string and three flags as plain settable properties, with no validation
 * or logic.
 */
namespace GARNOTRO.Base.Drawing.UI
{
	public class RssItem
	 {
		public bool IsSeparator { get; set; }
		public string Title { get; set; }
		public string URL { get; set; }
		public bool Unread { get; set; }
		public bool CacheFile { get; set; }
	 }
}
