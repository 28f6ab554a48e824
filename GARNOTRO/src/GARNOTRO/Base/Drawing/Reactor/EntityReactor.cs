/*
 * Keeps a two-level table of event handlers: the outer dictionary maps an ObjectId to an inner
 * dictionary, which maps an EventType to one handler. Register creates the inner table on first
 * use. UnregisterAll drops an entity's whole inner table at once. No code here calls the handlers.
 */
using System.Collections.Specialized;
using GARNOTRO.Base.Drawing.Reactor.AutocadSpecific;

namespace GARNOTRO.Base.Drawing.Reactor
{
    public abstract class EntityReactor
    {
        public enum EventType
        {
            NONE,
            ERASED
        }
        public delegate void ReactorEventHandler(ObjectId objId, EventType eventType);
        protected HybridDictionary dict;
        public EntityReactor()
        {
            this.dict = new HybridDictionary();
        }
        public virtual void Register(ObjectId objId, EventType eventType, ReactorEventHandler eventHandler)
        {
            // Lookup uses the key's Equals and GetHashCode, so distinct id objects that compare
            // equal share one inner table.
            var entityDict = this.dict[objId];
            HybridDictionary input;
            if (entityDict == null)
            {
                input = new HybridDictionary();
                this.dict[objId] = input;
            }
            else
            {
                input = (this.dict[objId] as HybridDictionary);
            }
            // Assigning by key replaces any handler already stored for this entity and event type.
            input[eventType] = eventHandler;
        } 
        /// <summary>
        /// Removes event handlers for a single entity registered to all event types.
        /// </summary>
        /// <param name="objId"></param>
        public virtual void UnregisterAll(ObjectId objId)
        {
            this.dict.Remove(objId);
        }
    }
}
