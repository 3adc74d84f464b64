namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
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
        private static readonly Jobs instance = new Jobs();

        private readonly List<Timer> timers = new List<Timer>();
        private bool started;

        private Jobs()
        {
        }

        public static Jobs Instance()
        {
            return instance;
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
                this.started = true;
                XmlNode jobsNode = HiConfiguration.GetConfig().GetJobsNode();
                if (jobsNode == null)
                {
                    return;
                }
                int defaultMinutes = ReadInt(jobsNode, "minutes", 15);
                foreach (XmlNode node in jobsNode.SelectNodes("job"))
                {
                    XmlAttribute enabled = node.Attributes["enabled"];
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
                    if (job == null)
                    {
                        continue;
                    }
                    int minutes = ReadInt(node, "minutes", defaultMinutes);
                    JobRunner runner = new JobRunner(job, node);
                    TimeSpan period = TimeSpan.FromMinutes((double)minutes);
                    this.timers.Add(new Timer(runner.Run, null, period, period));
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
                    timer.Dispose();
                }
                this.timers.Clear();
                this.started = false;
            }
        }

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

        private sealed class JobRunner
        {
            private readonly IJob job;
            private readonly XmlNode node;
            private int running;

            public JobRunner(IJob job, XmlNode node)
            {
                this.job = job;
                this.node = node;
            }

            public void Run(object state)
            {
                if (Interlocked.CompareExchange(ref this.running, 1, 0) != 0)
                {
                    return;
                }
                try
                {
                    HiContext.Create();
                    this.job.Execute(this.node);
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Trace.TraceError("Job {0} failed: {1}", this.job.GetType().FullName, exception);
                }
                finally
                {
                    Interlocked.Exchange(ref this.running, 0);
                }
            }
        }
    }
}
