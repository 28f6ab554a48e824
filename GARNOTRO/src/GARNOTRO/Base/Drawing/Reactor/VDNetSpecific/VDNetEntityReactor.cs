using System;
using System.Collections.Specialized;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using GARNOTRO.Base.Drawing.VDNetSpecific;


namespace GARNOTRO.Base.Drawing.Reactor.VDNetSpecific
{
	public class VDNetEntityReactor: EntityReactor
	{
		//keep track of VectorDraw event handlers we've hooked up
		HybridDictionary enabledVDDocEvents  = new HybridDictionary();

	    vdDocument vddoc;

		public VDNetEntityReactor(vdDocument vddoc)
		{
		    this.vddoc = vddoc;
		}

        public override void Register(ObjectId objId,  EventType eventType, ReactorEventHandler eventHandler)
        {
            base.Register(objId, eventType, eventHandler);

            EnableVDDocEvent(eventType);
        }

        public override void UnregisterAll(ObjectId objId)
        {
            base.UnregisterAll(objId);

            if( dict.Count == 0 )
            {
                //we can unhook completely from the VectorDraw events
                DisableVDDocEvents();
            }
        }

        //ERASING REACTORS
        private void VDDocEraseEntityHandler(object entity, ref bool Cancel)
        {
            vdFigure fig = entity as vdFigure;
            if (fig == null)
                return;

            VDNetObjectId objId = new VDNetObjectId(fig);

            HybridDictionary eventDict = dict[objId] as HybridDictionary;
            if (eventDict == null)
                return;

            ReactorEventHandler eventHandler = eventDict[EventType.ERASED] as ReactorEventHandler;
            if (eventHandler == null)
                return;

            //remove the associated reactor event
            dict.Remove(objId);
            eventHandler(objId, EventType.ERASED);
        }


        private void EnableVDDocEvent(EventType eventType)
        {
            if( enabledVDDocEvents[eventType] != null)
                return;  //already subscribed to this event

            vddoc.FreezeEntityDrawEvents.Push(true);
            try
            {

            switch( eventType )
            {
                case EventType.NONE:
                    break;
                case EventType.ERASED:
                {
                    enabledVDDocEvents[eventType] = new vdDocument.EraseObjectEventHandler(VDDocEraseEntityHandler);
                    vddoc.OnEraseObject += (vdDocument.EraseObjectEventHandler)enabledVDDocEvents[EventType.ERASED];
                    break;
                }
                default:
                    throw new Exception("unknown EventType");
            }
            }
            finally
            {
                vddoc.FreezeEntityDrawEvents.Pop();
            }
        }

        //unhook from all previously subscribed-to VectorDraw events
        private void DisableVDDocEvents()
        {
            //whatever other VectorDraw events get added to our EntityReactor system should be unhooked here

            vdDocument.EraseObjectEventHandler eraseHandler = (vdDocument.EraseObjectEventHandler)enabledVDDocEvents[EventType.ERASED];
            if( eraseHandler != null)
                vddoc.OnEraseObject -= eraseHandler;

            //if we removed event handlers from VectorDraw's vdDocument, then hashtable values are now invalid
            enabledVDDocEvents.Clear();   
        }
	}
}
