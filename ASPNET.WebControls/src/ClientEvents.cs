using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

namespace ASPNET.WebControls {
    /// <summary>
    /// A client-side handler: the name of a script function (or a script expression) that the
    /// control's client object calls when the event occurs.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientEvent {
        private string eventHandler;

        public ClientEvent() {
        }

        public ClientEvent(string eventHandler) {
            this.eventHandler = eventHandler;
        }

        /// <summary>
        /// Script function name or expression, e.g. "cbList_Complete" or "function(s,e){...}".
        /// </summary>
        [NotifyParentProperty(true), DefaultValue("")]
        public string EventHandler {
            get { return eventHandler ?? ""; }
            set { eventHandler = value; }
        }

        /// <summary>
        /// The handler text as it is written into the client object, so Utils can emit it verbatim.
        /// </summary>
        public override string ToString() {
            return EventHandler;
        }
    }

    /// <summary>
    /// Base of a control's set of client events. Each event is stored in Handlers under its own
    /// name; an unset or empty handler is kept out of the table, so only real handlers are written.
    /// </summary>
    [TypeConverter(typeof(ClientEventsConverter))]
    public class ClientEvents {
        private Hashtable handlers = new Hashtable();

        [Browsable(false)]
        public Hashtable Handlers {
            get { return handlers; }
        }

        protected ClientEvent GetValue(string name) {
            return (ClientEvent)handlers[name];
        }

        protected void SetValue(string name, ClientEvent value) {
            if (value == null || value.EventHandler.Length == 0) {
                handlers.Remove(name);
            }
            else {
                handlers[name] = value;
            }
        }
    }

    /// <summary>
    /// Shows a client events object as an expandable property; as text it reads as empty, so
    /// nothing is persisted as an attribute.
    /// </summary>
    public class ClientEventsConverter : ExpandableObjectConverter {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string)) {
                return string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
