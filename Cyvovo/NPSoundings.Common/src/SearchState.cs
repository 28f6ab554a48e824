/*
 * Holds the editor's search criteria and saves and loads them as XML. Each property setter stores
 * its value, turning a null string into "" and a null object into a fresh default, then raises
 * PropertyChanged with its own name. The AreaSelection's own events are forwarded as a change of
 * "AreaSelection" through a handler that SetAreaSelection moves whenever the selection is
 * replaced. Clear, and LoadFromFile when asked, write most fields directly, skipping the
 * per-property events, and end with one event whose name is empty, which under
 * INotifyPropertyChanged means every property may have changed. SaveToFile and LoadFromFile share
 * one element layout, date pattern and point format, so a saved search can be read back.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// An area on the map that limits a search: locations inside it (inner) or outside it (outer).
    /// </summary>
    public class AreaSelection : INotifyPropertyChanged
    {
        /// <summary>
        /// AREA_SEARCH has the same value as inner, so either name selects the same search.
        /// </summary>
        public enum AreaSearchType
        {
            inner,
            outer,
            AREA_SEARCH = inner
        }

        /// <summary>
        /// Null means no area is set, which CoordinateSearchesClear treats as no coordinate limit.
        /// </summary>
        private PolyArc area;
        private AreaSearchType searchType = AreaSearchType.inner;

        public event PropertyChangedEventHandler PropertyChanged;

        private void Changed(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>The area, a closed polyline in map coordinates (x east, y north); null for none.</summary>
        public PolyArc Area
        {
            get { return area; }
            // The event is raised on every set, even when the value is unchanged, and SearchState
            // forwards it as a change of its AreaSelection.
            set { area = value; Changed("Area"); }
        }

        public AreaSearchType SearchType
        {
            get { return searchType; }
            set { searchType = value; Changed("SearchType"); }
        }
    }

    /// <summary>
    /// The editor's search: project, location number, location id, metadata, work number,
    /// sounding types, date interval, last export date and map area. Every change raises
    /// PropertyChanged. Saved as an XML search file (.npsrch).
    /// </summary>
    public class SearchState : INotifyPropertyChanged
    {
        private string project = "";
        private string snr = "";
        private string locationId = "";
        private string meta = "";
        private string referenceWork = "";
        /// <summary>
        /// Both ends of a new DateInterval are open (dt1Null and dt2Null are true), so the default
        /// interval limits nothing.
        /// </summary>
        private DateInterval interval = new DateInterval();
        private DateTime lastExport = DateTime.MinValue;
        private AreaSelection areaSelection = new AreaSelection();
        /// <summary>
        /// Adding or removing items raises only the list's own ListChanged, not this class's
        /// PropertyChanged; only replacing the whole list through the setter does that.
        /// </summary>
        private BindingList<string> searchSoundingTypes = new BindingList<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        private void Changed(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public SearchState()
        {
            // Ties the initial selection's events to this search; SetAreaSelection moves the
            // subscription when the selection is replaced.
            areaSelection.PropertyChanged += AreaSelectionChanged;
        }

        /// <summary>A change of the area or its search type is a change of the search's AreaSelection.</summary>
        private void AreaSelectionChanged(object sender, PropertyChangedEventArgs e)
        {
            Changed("AreaSelection");
        }

        private void SetAreaSelection(AreaSelection a)
        {
            // Unhooking first means a selection that is no longer in use stops raising this
            // search's PropertyChanged, and passing the same object again still leaves just one
            // subscription.
            areaSelection.PropertyChanged -= AreaSelectionChanged;
            areaSelection = a;
            areaSelection.PropertyChanged += AreaSelectionChanged;
        }

        /// <summary>
        /// A null assignment is stored as "", so these string fields are never null, and
        /// SearchesClear and SaveToFile use them as they are.
        /// </summary>
        public string Project { get { return project; } set { project = value ?? ""; Changed("Project"); } }
        public string Snr { get { return snr; } set { snr = value ?? ""; Changed("Snr"); } }
        public string LocationId { get { return locationId; } set { locationId = value ?? ""; Changed("LocationId"); } }
        public string Meta { get { return meta; } set { meta = value ?? ""; Changed("Meta"); } }
        public string ReferenceWork { get { return referenceWork; } set { referenceWork = value ?? ""; Changed("ReferenceWork"); } }
        public DateInterval Interval { get { return interval; } set { interval = value ?? new DateInterval(); Changed("Interval"); } }

        /// <summary>Date of the last export of this search; DateTime.MinValue for none.</summary>
        public DateTime LastExport { get { return lastExport; } set { lastExport = value; Changed("LastExport"); } }

        public AreaSelection AreaSelection
        {
            get { return areaSelection; }
            // A null value installs a fresh AreaSelection with type inner and no area.
            set { SetAreaSelection(value ?? new AreaSelection()); Changed("AreaSelection"); }
        }

        /// <summary>Keys of the selected sounding types (see SoundingTypeSelector), "soundingless" included.</summary>
        public BindingList<string> SearchSoundingTypes
        {
            get { return searchSoundingTypes; }
            set { searchSoundingTypes = value ?? new BindingList<string>(); Changed("SearchSoundingTypes"); }
        }

        public bool CoordinateSearchesClear
        {
            // Only the area counts, so a selection of type outer with no area is still clear.
            get { return areaSelection.Area == null; }
        }

        /// <summary>No limit but the project and the sounding types.</summary>
        public bool SearchesClear
        {
            get
            {
                // Project, searchField and the sounding types are ignored, so a search that only
                // picks a project or types is still clear; an interval counts as a limit once
                // either end is set.
                return snr == "" && locationId == "" && meta == "" && referenceWork == "" && interval.dt1Null && interval.dt2Null
                    && lastExport == DateTime.MinValue && CoordinateSearchesClear;
            }
        }

        public void ClearCoordinateSearch()
        {
            // Goes through the Area setter, so the change is forwarded as "AreaSelection"; the
            // search type stays as it is.
            areaSelection.Area = null;
        }

        /// <summary>Clears every limit, the project and the last export date; the type choice stays.</summary>
        public void Clear()
        {
            // Fields are written directly, without per-property events; apart from the forwarded
            // area change, listeners learn of the reset only through the empty-name event at the
            // end.
            project = snr = locationId = meta = referenceWork = "";
            interval = new DateInterval();
            lastExport = DateTime.MinValue;
            areaSelection.Area = null;
            Changed("");
        }

        private static string D(DateTime d)
        {
            // The invariant culture and a fixed pattern keep the text readable by ParseD on any
            // machine; fractions of a second are not written.
            return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static DateTime ParseD(string s)
        {
            // ParseExact throws FormatException for any text not in exactly this pattern.
            return DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public void SaveToFile(string file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SearchState");
            doc.AppendChild(root);
            // Each call appends one child element with text v under the root; LoadFromFile looks
            // elements up by name, so their order does not matter there.
            Action<string, string> add = (n, v) => { XmlElement e = doc.CreateElement(n); e.InnerText = v; root.AppendChild(e); };
            add("Project", project);
            add("Snr", snr);
            add("LocationId", locationId);
            add("Meta", meta);
            add("ReferenceWork", referenceWork);
            add("SearchField", interval.searchField);
            // An open end is saved as an empty element, which LoadFromFile reads back as open.
            add("Start", interval.dt1Null ? "" : D(interval.dt1));
            add("End", interval.dt2Null ? "" : D(interval.dt2));
            add("LastExport", lastExport == DateTime.MinValue ? "" : D(lastExport));
            // Type keys are joined with ';', so "pa" and "soundingless" give "pa;soundingless".
            add("SoundingTypes", string.Join(";", new List<string>(searchSoundingTypes).ToArray()));
            add("AreaSearchType", areaSelection.SearchType.ToString());
            List<string> pts = new List<string>();
            if (areaSelection.Area != null)
            {
                for (int i = 0; i < areaSelection.Area.Count; i++)
                {
                    Point3d p = areaSelection.Area.get_VertexAt(i);
                    // Each vertex becomes "x y" in the round-trip format "R", so the doubles parse
                    // back exactly; for example 1.5 and 2 give "1.5 2". Z is not stored.
                    pts.Add(p.X.ToString("R", CultureInfo.InvariantCulture) + " " + p.Y.ToString("R", CultureInfo.InvariantCulture));
                }
            }
            // With vertices joined by ';', two points give "1.5 2;3 4"; with no area the element
            // is empty.
            add("Area", string.Join(";", pts.ToArray()));
            doc.Save(file);
        }

        /// <summary>Replaces the search with the one in file; with notify, PropertyChanged is raised once after.</summary>
        public void LoadFromFile(string file, bool notify)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // DocumentElement[n] gives the first child element with that name, and a missing
            // element reads as "", the same as an empty one, so a file that lacks an element still
            // loads with that field empty or at its default.
            Func<string, string> get = n => { XmlNode e = doc.DocumentElement[n]; return e == null ? "" : e.InnerText; };
            // Assigning the fields directly raises nothing per field; the only event is the
            // optional one at the end.
            project = get("Project");
            snr = get("Snr");
            locationId = get("LocationId");
            meta = get("Meta");
            referenceWork = get("ReferenceWork");
            DateInterval di = new DateInterval();
            // Any value other than LDATE, the empty one included, falls back to TUTKPVM.
            di.searchField = get("SearchField") == "LDATE" ? "LDATE" : "TUTKPVM";
            di.dt1Null = get("Start") == "";
            di.dt2Null = get("End") == "";
            if (!di.dt1Null) di.dt1 = ParseD(get("Start"));
            if (!di.dt2Null) di.dt2 = ParseD(get("End"));
            interval = di;
            lastExport = get("LastExport") == "" ? DateTime.MinValue : ParseD(get("LastExport"));
            // RemoveEmptyEntries turns an empty element into an empty list instead of a list
            // holding "".
            searchSoundingTypes = new BindingList<string>(new List<string>(get("SoundingTypes").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
            AreaSelection a = new AreaSelection();
            if (get("AreaSearchType") != "")
            {
                // Enum.Parse matches the saved name case-sensitively and throws ArgumentException
                // for a name it doesn't know; without the element the type stays inner.
                a.SearchType = (AreaSelection.AreaSearchType)Enum.Parse(typeof(AreaSelection.AreaSearchType), get("AreaSearchType"));
            }
            string[] pts = get("Area").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (pts.Length > 0)
            {
                Point3d[] p = new Point3d[pts.Length];
                for (int i = 0; i < pts.Length; i++)
                {
                    // Each point is split on the single space that SaveToFile writes, and z is set
                    // to 0.
                    string[] xy = pts[i].Split(' ');
                    p[i] = new Point3d(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                }
                a.Area = new PolyArc(p, new double[p.Length], true);
            }
            // a was filled before it was hooked up, so setting its SearchType and Area forwarded
            // no event.
            SetAreaSelection(a);
            if (notify)
            {
                // Without notify the load raises no PropertyChanged at all, so listeners see the
                // new values only when some later event is raised.
                Changed("");
            }
        }
    }
}
