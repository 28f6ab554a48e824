/*
 * State of the search tools: whether the user is picking location points from the map.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class Search
	{
		private MainForm mForm;
		private DataHandler dh;
		private bool selectingPointsFromMap;

		public Search(MainForm mf, DataHandler dataHandler)
		{
			mForm = mf;
			dh = dataHandler;
		}

		/// <summary>
		/// True while a click on the map picks a point (coordinates of a location); editing and other
		/// menus stay disabled meanwhile.
		/// </summary>
		public bool SelectingPointsFromMap
		{
			get { return selectingPointsFromMap; }
			set { selectingPointsFromMap = value; }
		}
	}
}
