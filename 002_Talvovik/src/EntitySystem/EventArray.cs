using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    /// <summary>
    /// Classe que gerencia de forma eficiente eventos por propriedade, evita o disparo de eventos sem a propriedade necessária, 
    /// isso economia tempo de execução, neste metodo uma regra de +trigar somente as propriedads requeridas)
    /// </summary>
    public class EventArray
    {

        /// <summary>
        /// Passed as the sender to every handler, in place of the EventArray itself.
        /// </summary>
        private object host;

        public class Event
        {
            //EventHandler que retorna para
            private EventHandler<EventArgs> onChangeHandler;

            /// <summary>
            /// Construtor
            /// </summary>
            public Event()
            {

            }

            public event EventHandler<EventArgs> OnChange
            {
                add { onChangeHandler += value; }
                remove { onChangeHandler -= value; }
            }

            public void triggerOnChange(object sender, EventArgs e)
            {
                if (this.onChangeHandler != null)
                {
                    onChangeHandler(sender, e);
                }
            }

        }

        /// <summary>
        /// Indexador de propriedades para eventos do tipo 
        /// </summary>
        private Dictionary<String, Event> propertyHandler;

        private EventHandler<EventArgs> anyPropertyHandler;

        public event EventHandler<EventArgs> Any
        {
            add { anyPropertyHandler += value; }
            remove { anyPropertyHandler -= value; }
        }

        public EventArray(Object host)
        {
            this.host = host;
            this.propertyHandler = new Dictionary<String, Event>();
        }

        /// <summary>
        /// Propriedade Indexadora, para restornar o EventHandle desta propriedade
        /// </summary>
        /// <param name="index">nome da propriedade de eventos</param>
        /// <returns>Objeto Event</returns>
        public Event this[String index]
        {
            // Reading an index creates an empty Event, so merely looking at it registers the name.
            get {
                Event evt = null;
                if (!propertyHandler.TryGetValue(index, out evt))
                {
                    evt = new Event();
                    propertyHandler.Add(index, evt);
                }              
                return evt;
            }
        }

        public void FireEvent(EventArgs e)
        {
            if(anyPropertyHandler != null)
            {
                anyPropertyHandler(host, e);
            }            
        }

        public void FireEvent(String index, EventArgs e)
        {
            Event propEvent = null;
            // Unknown property names skip the specific event but still fire Any.
            if (propertyHandler.TryGetValue(index, out propEvent))
            {
                propEvent.triggerOnChange(host, e);
            }
            FireEvent(e);
        }
        
    }
}
