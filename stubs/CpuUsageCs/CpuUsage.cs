// Stand-in for the CPU-usage library: this process's share of processor time (all cores) since the previous call.
using System;
using System.Diagnostics;

namespace CpuUsageCs
{
    public class CpuUsage
    {
        private TimeSpan m_LastProcessorTime;
        private DateTime m_LastReadTime;

        public CpuUsage()
        {
            Process objProcess = Process.GetCurrentProcess();
            m_LastProcessorTime = objProcess.TotalProcessorTime;
            m_LastReadTime = DateTime.UtcNow;
        }

        /// <summary>Per cent (0–100) of the machine's processor time used since the last call.</summary>
        public short GetUsage()
        {
            Process objProcess = Process.GetCurrentProcess();
            TimeSpan processorTime = objProcess.TotalProcessorTime;
            DateTime now = DateTime.UtcNow;
            double elapsed = (now - m_LastReadTime).TotalMilliseconds * Environment.ProcessorCount;
            double used = (processorTime - m_LastProcessorTime).TotalMilliseconds;
            m_LastProcessorTime = processorTime;
            m_LastReadTime = now;
            if (elapsed <= 0) return 0;
            return (short)Math.Max(0, Math.Min(100, used * 100.0 / elapsed));
        }
    }
}
