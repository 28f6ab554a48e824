// Stands in for the parts of the .NET drawing engine that the soundings editor (009) names: the print object's
// page set-up and print-out (vdPrint; a printer name ending in .pdf is a PDF file written through the engine's PDF
// plug-in), and namespaces it names in using lines without calling anything in them
// (each holds one empty marker type).
using System.Drawing.Printing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.ActionCollection { internal static class NamespaceMarker { } }
namespace VectorDraw.Professional.PrimaryObjects { internal static class NamespaceMarker { } }

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdPrint
    {
        // the page in hundredths of an inch (portrait) and the part of the drawing printed on it
        int paperWidth = 827, paperHeight = 1169;
        string paperName = "A4";
        Box window;

        public bool LandScape { get; set; }

        /// <summary>Starts from the defaults: A4 portrait, the whole drawing.</summary>
        public void InitializeProperties()
        {
            SelectPaper("A4");
            LandScape = false;
            window = null;
        }

        /// <summary>Selects a paper by name (A3, A4, A5, Letter); an unknown name keeps the current paper.</summary>
        public void SelectPaper(string name)
        {
            switch ((name ?? "").ToUpperInvariant())
            {
                case "A3": paperWidth = 1169; paperHeight = 1654; break;
                case "A4": paperWidth = 827; paperHeight = 1169; break;
                case "A5": paperWidth = 583; paperHeight = 827; break;
                case "LETTER": paperWidth = 850; paperHeight = 1100; break;
                default: return;
            }
            paperName = name;
        }

        /// <summary>Prints the extents of the layout's visible figures.</summary>
        public void PrintExtents()
        {
            window = new Box();
            vdLayout l = layout as vdLayout;
            if (l == null) return;
            foreach (vdFigure f in l.Entities)
                if (FigureDrawer.Shown(f)) window.AddBox(vdDocument.ExtentsOf(f));
        }

        /// <summary>The printed part sits in the middle of the paper (the page always centres it).</summary>
        public void CenterDrawingToPaper() { }

        /// <summary>
        /// Prints the layout on the printer PrinterName; a name ending in .pdf is a PDF file of the page, another name
        /// with a folder or extension is a file that the system printer writes to.
        /// </summary>
        public void PrintOut()
        {
            vdLayout l = layout as vdLayout;
            if (l == null) throw new System.InvalidOperationException("No layout to print");
            if (window == null) PrintExtents();
            if (string.Equals(System.IO.Path.GetExtension(PrinterName), ".pdf", System.StringComparison.OrdinalIgnoreCase))
            {
                PrintToPdf(l);
                return;
            }
            using (PrintDocument pd = new PrintDocument())
            {
                if (System.IO.Path.HasExtension(PrinterName) || System.IO.Path.IsPathRooted(PrinterName))
                {
                    pd.PrinterSettings.PrintToFile = true;
                    pd.PrinterSettings.PrintFileName = PrinterName;
                }
                else if (PrinterName != "")
                    pd.PrinterSettings.PrinterName = PrinterName;
                pd.DefaultPageSettings.PaperSize = new PaperSize(paperName, paperWidth, paperHeight);
                pd.DefaultPageSettings.Landscape = LandScape;
                pd.PrintPage += (s, e) =>
                {
                    System.Drawing.Rectangle b = e.MarginBounds;
                    vdGdiRender r = new vdGdiRender(e.Graphics);
                    e.Graphics.TranslateTransform(b.Left, b.Top);
                    r.SetView(window, b.Width, b.Height);
                    new FigureDrawer().DrawShown(r, l.Entities);
                    e.HasMorePages = false;
                };
                pd.Print();
            }
        }

        /// <summary>
        /// Writes the page as the PDF file PrinterName through the PDF plug-in: the paper in points, the printed window
        /// fitted inside one-inch margins.
        /// </summary>
        void PrintToPdf(vdLayout l)
        {
            RenderFormat pdf = vdDocument.RenderFormatFor(PrinterName);
            if (pdf == null) throw new System.InvalidOperationException("No PDF writer beside the engine");
            int w = (LandScape ? paperHeight : paperWidth) * 72 / 100, h = (LandScape ? paperWidth : paperHeight) * 72 / 100;
            Box page = new Box(window);
            page.AddWidth(72 * System.Math.Max(window.Width / (w - 144), window.Height / (h - 144)));
            FigureDrawer drawer = new FigureDrawer();
            System.Action<vdRender> draw = r => drawer.DrawShown(r, l.Entities);
            if (!pdf.RenderToFile(PrinterName, page, w, h, System.Drawing.Color.White, new[] { draw }))
                throw new System.IO.IOException("Could not write " + PrinterName);
        }
    }
}
