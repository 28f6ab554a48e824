using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class SoundingDiagramViewer
    {
        /// <summary>
        /// Sets the sounding types the diagrams use (their column definitions and symbols); the first call also sets up drawing on the diagram control.
        /// </summary>
        public void Init(SoundingTypeSelector soundingTypeSelector)
        {
            sts = soundingTypeSelector;
            if (vDrawGeo == null)
            {
                vDrawGeo = new VectorDrawInterface(axVDGeoImage, (VectorCad)null);
                vCadCmdGeo = new VectorCadCommands(axVDGeoImage);
                renderSettingsGeo = new RenderSettings();
            }
            if (gih == null)
            {
                gih = new GeoImageHandler(vDrawGeo, renderSettingsGeo);
            }
            gih.SoundingTypes = sts;
        }
    }
}
