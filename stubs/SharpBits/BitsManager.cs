// Stand-in for the Background Intelligent Transfer Service, which Windows alone has, through the
// SharpBits.Base wrapper. A job downloads its files over HTTP on a worker thread into temporary
// files; Complete() moves them to their local names. Jobs live as long as the process.
using System;
using System.Collections.Generic;

namespace SharpBits.Base
{
    public class BitsManager : IDisposable
    {
        private static readonly Dictionary<Guid, BitsJob> jobs = new Dictionary<Guid, BitsJob>();

        /// <summary>
        /// The jobs EnumJobs found.
        /// </summary>
        public Dictionary<Guid, BitsJob> Jobs { get; private set; }

        public BitsManager()
        {
            Jobs = new Dictionary<Guid, BitsJob>();
        }

        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            BitsJob job = new BitsJob(displayName);
            lock (jobs)
                jobs[job.JobId] = job;
            return job;
        }

        /// <summary>
        /// Collects the jobs of this process that are not yet acknowledged or cancelled.
        /// </summary>
        public void EnumJobs(JobOwner owner)
        {
            lock (jobs)
            {
                Jobs = new Dictionary<Guid, BitsJob>();
                foreach (BitsJob job in jobs.Values)
                    if (job.State != JobState.Acknowledged && job.State != JobState.Cancelled)
                        Jobs[job.JobId] = job;
            }
        }

        public void Dispose()
        {
        }
    }
}
