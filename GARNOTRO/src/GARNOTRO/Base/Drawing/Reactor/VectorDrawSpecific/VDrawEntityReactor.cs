/*
 * Passes the drawing control's erase notification on to the generic entity reactor's registration
 * table. Register runs the base registration and then calls EnableVDProEvent with the same event
 * type. When a registered figure is erased, its entry is dropped and its ERASED handler runs. When
 * UnregisterAll leaves the table empty, the erase handler attached to the control is detached.
 */
using System.Collections.Specialized;

using AxVDrawLib5;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Utilities;
using VectorDraw.Actions;

using GARNOTRO.Base.Drawing.VectorDrawSpecific;

namespace GARNOTRO.Base.Drawing.Reactor.VectorDrawSpecific
{
    public partial class VDrawEntityReactor : EntityReactor
    {
        /// <summary>
        /// Maps each event type to the delegate attached to the control for it, so
        /// DisableVDProEvents can detach that same delegate instance.
        /// </summary>
        private HybridDictionary enabledVDProEvents;
        private AxVDraw vdpro;
        public VDrawEntityReactor(AxVDraw vdpro) : base()
        {
            this.enabledVDProEvents = new HybridDictionary();
            this.vdpro = vdpro;
        }

        public override void Register(ObjectId objId, EventType eventType, ReactorEventHandler eventHandler)
        {
            base.Register(objId, eventType, eventHandler);

            EnableVDProEvent(eventType);
        }
        public override void UnregisterAll(ObjectId objId)
        {
            base.UnregisterAll(objId);

            // The control's handlers stay attached while any object is still registered, because
            // one handler serves every registered object.
            if (this.dict.Count == 0)
                DisableVDProEvents();
        }
        /// <summary>
        /// Only figures are handled; other primaries, and figures with no ERASED handler
        /// registered, are ignored.
        /// </summary>
        private void VDProEraseEntityHandler(VDrawI5.vdPrimary entity, ref short Cancel)
        {
            VDrawI5.vdFigure ent = entity as VDrawI5.vdFigure;

            if (ent == null)
                return;

            VDrawObjectId id = new VDrawObjectId((VDrawI5.vdPrimary)ent);

            HybridDictionary events = dict[id] as HybridDictionary;

            if (events == null)
                return;

            ReactorEventHandler handler = events[EventType.ERASED] as ReactorEventHandler;

            if (handler == null)
                return;

            // The entry is removed before the handler runs, so the figure's registrations are gone
            // even if the handler throws. Cancel is never set here.
            dict.Remove(id);

            handler(id, EventType.ERASED);
        }
        private void DisableVDProEvents()
        {
            _DVdrawEvents_EraseEntityEventHandler eraseEntity = (_DVdrawEvents_EraseEntityEventHandler)enabledVDProEvents[EventType.ERASED];
            if (eraseEntity != null)
                vdpro.EraseEntity -= eraseEntity;

            enabledVDProEvents.Clear();
        }
    }
}
