/*
 * A serializable record of one system event log entry: plain fields behind read/write properties,
 * with no checks or logic, so any value a caller sets is kept exactly as given.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// One entry of the system event log.
    /// </summary>
    [Serializable]
    public class EventLogEntry
    {
        private int entryID;
        private int eventID;
        private EventType eventType;
        private string category;
        private string message;
        private string machineName;
        /// <summary>
        /// Initialised to the local time at construction, so an entry that is never given a date
        /// carries the moment the object was built, not when it was stored or read; DateTime.Now
        /// also gives the value local kind rather than UTC.
        /// </summary>
        private DateTime eventDate = DateTime.Now;
        private int settingsID;

        public int EntryID
        {
            get { return this.entryID; }
            set { this.entryID = value; }
        }

        public int EventID
        {
            get { return this.eventID; }
            set { this.eventID = value; }
        }

        public EventType EventType
        {
            get { return this.eventType; }
            set { this.eventType = value; }
        }

        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }

        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        public string MachineName
        {
            get { return this.machineName; }
            set { this.machineName = value; }
        }

        public DateTime EventDate
        {
            get { return this.eventDate; }
            set { this.eventDate = value; }
        }

        public int SettingsID
        {
            get { return this.settingsID; }
            set { this.settingsID = value; }
        }
    }
}
