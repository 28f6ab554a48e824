/*
 * Holds selection criteria: a list of layers, a list of xdata application names and a set of
 * entity type flags that starts at ALL.
 */
using GARNOTRO.Base.Drawing.VectorDrawSpecific;

namespace GARNOTRO.Base.Drawing
{
    public class SelectionFilter
    {
        System.Collections.ArrayList layers;
        System.Collections.ArrayList xdata;
        Type types;

        public SelectionFilter()
        {
            this.layers = new System.Collections.ArrayList();
            this.xdata = new System.Collections.ArrayList();
            this.types = Type.ALL;
        }

        public System.Collections.ArrayList Layers
        {
            get { return this.layers; }
        }

        public System.Collections.ArrayList XdataAppNames
        {
            get { return this.xdata; }
        }

        public Type Types
        {
            get { return this.types; }
            set { this.types = value; } 
        }

        /// <summary>
        /// The flags combine, e.g. LINE | TEXT = 10. ALL is zero, so it means that no type bit is
        /// set, and HasFlag(ALL) is true for every value.
        /// </summary>
        [System.Flags]
        public enum Type
        {
            ALL = 0,
            POLYLINE = 1,
            LINE = 2,
            POINT = 4,
            TEXT = 8,            
        }
    }
}
