/*
 * The name and colour of a drawing layer, as the drawing backends create and modify layers.
 */
namespace GARNOTRO.Base.Drawing
{
    public class LayerSettings
    {
        private string name;
        private RenderColor colorRgb;

        public LayerSettings(string name, RenderColor colorRgb)
        {
            this.name = name;
            this.colorRgb = colorRgb;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public RenderColor ColorRgb
        {
            get { return this.colorRgb; }
            set { this.colorRgb = value; }
        }
    }
}
