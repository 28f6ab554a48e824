/*
 * Abstract base exposing four drawing services, where every property returns null unless a
 * subclass overrides it, so callers must check before use.
 */
using GARNOTRO.Base.Drawing.Reactor;
using GARNOTRO.Base.Drawing.UI;

namespace GARNOTRO.Base.Drawing {
    public abstract class DrawingInterface {
        public virtual GARNOTRO.Base.Drawing.Utility Utility {
            get { return null; }
        }

        public virtual Renderer Renderer {
            get { return null; }
        }

        public virtual EntityReactor EntityReactor {
            get { return null; }
        }

        public virtual GUIInterface Gui {
            get { return null; }
        }
    }

}
