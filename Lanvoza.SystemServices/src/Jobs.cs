/*
 * Runs the configured background jobs on timers, all through one shared Jobs instance. Start reads
 * the Jobs node of the configuration, builds a Job for each enabled job whose type loads and
 * implements IJob, and gives it a timer. Each timer tick calls Job.Run, which skips the tick if
 * the previous run has not finished, runs the job, and reports its start and end times back
 * through Jobs.Ran. Every piece of shared Jobs state is read and written under a lock on the
 * timers list; Stop tears the timers down so that Start can read the configuration again.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Threading;
    using System.Xml;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Runs the background jobs of the configuration file:
    /// &lt;Jobs minutes="15"&gt;&lt;job name="..." type="Class, Assembly" enabled="true" minutes="5"/&gt;&lt;/Jobs&gt;.
    /// Each enabled job runs on its own timer every "minutes" (the Jobs default when the job gives
    /// none), one run at a time, with a HiContext of its own; a failing run does not stop the job.
    /// </summary>
    public sealed class Jobs
    {
        /// <summary>
        /// Built when the class is first used; the private constructor keeps it the only Jobs
        /// object.
        /// </summary>
        private static readonly Jobs instance = new Jobs();

        private readonly List<Timer> timers = new List<Timer>();
        private readonly Hashtable jobs = new Hashtable();
        private bool started;
        private DateTime created = DateTime.MinValue;
        private DateTime lastStart = DateTime.MinValue;
        private DateTime lastStop = DateTime.MinValue;
        private int defaultMinutes = 15;

        private Jobs()
        {
        }

        public static Jobs Instance()
        {
            return instance;
        }

        /// <summary>
        /// The jobs started, by name.
        /// </summary>
        public Hashtable CurrentJobs
        {
            get
            {
                lock (this.timers)
                {
                    // Hashtable.Clone is shallow, so callers get their own table but the same Job
                    // objects, whose properties keep changing as the jobs run.
                    return (Hashtable)this.jobs.Clone();
                }
            }
        }

        /// <summary>
        /// Created (the start of the jobs), LastStart and LastStop (of the latest run of any job; DateTime.MinValue
        /// before the first), IsRunning (the timers are on) and Minutes (the default interval).
        /// </summary>
        public ListDictionary CurrentStats
        {
            get
            {
                ListDictionary stats = new ListDictionary();
                lock (this.timers)
                {
                    stats.Add("Created", this.created);
                    stats.Add("LastStart", this.lastStart);
                    stats.Add("LastStop", this.lastStop);
                    // Started with no loadable jobs, or with no Jobs node, still reports false
                    // here.
                    stats.Add("IsRunning", this.started && this.timers.Count > 0);
                    stats.Add("Minutes", this.defaultMinutes);
                }
                return stats;
            }
        }

        /// <summary>
        /// Starts the timers once per application.
        /// </summary>
        public void Start()
        {
            lock (this.timers)
            {
                if (this.started)
                {
                    return;
                }
                // Set before the Jobs node is checked, so a missing node still counts as started,
                // and later calls return at once until Stop.
                this.started = true;
                this.created = DateTime.Now;
                XmlNode jobsNode = HiConfiguration.GetConfig().GetJobsNode();
                if (jobsNode == null)
                {
                    return;
                }
                // The interval for jobs that give none of their own; ReadInt falls back to 15 when
                // the attribute is missing, unreadable or not positive.
                int defaultMinutes = ReadInt(jobsNode, "minutes", 15);
                this.defaultMinutes = defaultMinutes;
                foreach (XmlNode node in jobsNode.SelectNodes("job"))
                {
                    XmlAttribute enabled = node.Attributes["enabled"];
                    // A missing enabled attribute counts as enabled; only an explicit false skips
                    // the job.
                    if (enabled != null && !bool.Parse(enabled.Value))
                    {
                        continue;
                    }
                    Type type = Type.GetType(node.Attributes["type"].Value, false);
                    if (type == null)
                    {
                        continue;
                    }
                    IJob job = Activator.CreateInstance(type) as IJob;
                    // A type that loads but does not implement IJob is skipped without any error.
                    if (job == null)
                    {
                        continue;
                    }
                    int minutes = ReadInt(node, "minutes", defaultMinutes);
                    Job runner = new Job(this, job, node, minutes);
                    TimeSpan period = TimeSpan.FromMinutes(minutes);
                    // The first tick waits a full period, so with minutes="5" the job first runs
                    // five minutes after Start, then every five minutes.
                    this.timers.Add(new Timer(runner.Run, null, period, period));
                    // A second job with the same name replaces the first in this table, but both
                    // timers stay in the list and keep running.
                    this.jobs[runner.Name] = runner;
                }
            }
        }

        /// <summary>
        /// Stops every timer.
        /// </summary>
        public void Stop()
        {
            lock (this.timers)
            {
                foreach (Timer timer in this.timers)
                {
                    // Disposing a timer stops future ticks; a run already in progress is not
                    // waited for and still reports through Ran.
                    timer.Dispose();
                }
                this.timers.Clear();
                this.jobs.Clear();
                this.started = false;
            }
        }

        /// <summary>
        /// Examples: "30" gives 30, while "0", "-5", "abc" or no attribute all give defaultValue.
        /// </summary>
        private static int ReadInt(XmlNode node, string name, int defaultValue)
        {
            XmlAttribute attribute = node.Attributes[name];
            int value;
            if (attribute != null && int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value > 0)
            {
                return value;
            }
            return defaultValue;
        }

        internal void Ran(DateTime started, DateTime stopped)
        {
            lock (this.timers)
            {
                // Shared by all jobs, so these hold the times of whichever job finished most
                // recently.
                this.lastStart = started;
                this.lastStop = stopped;
            }
        }
    }

    /// <summary>
    /// One job of the configuration file on its timer.
    /// </summary>
    public sealed class Job
    {
        private readonly Jobs owner;
        private readonly IJob job;
        private readonly XmlNode node;
        private readonly string name;
        private readonly int minutes;
        /// <summary>
        /// 1 while a run is in progress and 0 otherwise; it is changed only through Interlocked,
        /// because timer ticks arrive on thread-pool threads.
        /// </summary>
        private int running;
        private DateTime lastStarted = DateTime.MinValue;
        private DateTime lastEnd = DateTime.MinValue;
        private bool lastSucceeded;

        internal Job(Jobs owner, IJob job, XmlNode node, int minutes)
        {
            this.owner = owner;
            this.job = job;
            this.node = node;
            this.minutes = minutes;
            XmlAttribute name = node.Attributes["name"];
            // Without a name attribute, the job's type name serves as its key in Jobs.
            this.name = name != null ? name.Value : job.GetType().FullName;
        }

        public string Name
        {
            get { return this.name; }
        }

        public string JobType
        {
            get { return this.job.GetType().FullName; }
        }

        public int Minutes
        {
            get { return this.minutes; }
        }

        /// <summary>
        /// True: a run of the job never overlaps the one before (each job has its own timer).
        /// </summary>
        public bool SingleThreaded
        {
            get { return true; }
        }

        public bool IsRunning
        {
            get { return this.running != 0; }
        }

        public DateTime LastStarted
        {
            get { return this.lastStarted; }
        }

        public DateTime LastEnd
        {
            get { return this.lastEnd; }
        }

        public bool LastSucceeded
        {
            get { return this.lastSucceeded; }
        }

        internal void Run(object state)
        {
            // Sets running to 1 only if it was 0. A tick that arrives while the previous run is
            // still going returns here, and that tick is dropped rather than queued.
            if (Interlocked.CompareExchange(ref this.running, 1, 0) != 0)
            {
                return;
            }
            this.lastStarted = DateTime.Now;
            try
            {
                // Gives this thread-pool thread its own context before the job runs.
                HiContext.Create();
                this.job.Execute(this.node);
                this.lastSucceeded = true;
            }
            catch (Exception exception)
            {
                this.lastSucceeded = false;
                // The failure is logged and swallowed, so the timer keeps firing and the next tick
                // tries again.
                System.Diagnostics.Trace.TraceError("Job {0} failed: {1}", this.job.GetType().FullName, exception);
            }
            finally
            {
                this.lastEnd = DateTime.Now;
                this.owner.Ran(this.lastStarted, this.lastEnd);
                // Cleared last, after the times are recorded, so IsRunning stays true until the
                // run's stats are complete.
                Interlocked.Exchange(ref this.running, 0);
            }
        }
    }
}
