/*
 * The drawing objects drawn for each location (snr) of the project shown on the map, in drawing order.
 */
using System;
using System.Collections.Generic;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class VDrawDataHandler
	{
		private Dictionary<string, List<VDrawObjectId>> idsBySnr = new Dictionary<string, List<VDrawObjectId>>();
		private string drawnProject;

		/// <summary>
		/// The project whose locations were drawn.
		/// </summary>
		public string DrawnProject
		{
			get { return drawnProject; }
			set { drawnProject = value; }
		}

		public void Add(string snr, VDrawObjectId id)
		{
			List<VDrawObjectId> ids;
			if (!idsBySnr.TryGetValue(snr, out ids))
			{
				ids = new List<VDrawObjectId>();
				idsBySnr[snr] = ids;
			}
			ids.Add(id);
		}

		/// <summary>
		/// The first object drawn for the location, or null when none was.
		/// </summary>
		public VDrawObjectId GetFirst(string snr)
		{
			List<VDrawObjectId> ids;
			if (snr != null && idsBySnr.TryGetValue(snr, out ids) && ids.Count > 0)
			{
				return ids[0];
			}
			return null;
		}
	}
}
