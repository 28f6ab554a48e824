/*
 * Subscribes the reactor to a VectorDraw control event the first time an event type is asked for
 * and records the handler, so repeat requests do nothing; only ERASED is handled here.
 */
using AxVDrawLib5;

namespace GARNOTRO.Base.Drawing.Reactor.VectorDrawSpecific
{
    public partial class VDrawEntityReactor
    {
        private void EnableVDProEvent(EventType eventType)
        {
            if (enabledVDProEvents.Contains(eventType))
                return;

            switch (eventType)
            {
                case EventType.ERASED:
                    _DVdrawEvents_EraseEntityEventHandler eraseEntity = new _DVdrawEvents_EraseEntityEventHandler(VDProEraseEntityHandler);
                    vdpro.EraseEntity += eraseEntity;
                    enabledVDProEvents[eventType] = eraseEntity;
                    break;
            }
        }
    }
}
