using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Management
{
    /// <summary>
    /// DiskInfo contains information about an fixed disk of the server.
    /// </summary>
    [Serializable]
    public sealed class DiskInfo
    {
        /// <summary>
        /// Gets or sets the path to the disk (e.g. C:\)
        /// </summary>
        public string DiskName { get; set; }

        /// <summary>
        /// Gets or sets the amount of used space.
        /// </summary>
        public float UsedBytesAbsolute { get; set; }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the amount of used space in percent.
        /// </summary>
        public float UsedBytesPercentage { get; set; }
    }

    /// <summary>
    /// MemoryAndProcessorInfo contains information about the memory and processor usage.
    /// </summary>
    [Serializable]
    public class MemoryAndProcessorInfo
    {
        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the memory used by the process(es) in byte.
        /// </summary>
        public long MemoryUsageAbsolute { get; set; }

        /// <summary>
        /// Gets or sets the processor usage of the process(es) in percentage.
        /// </summary>
        public float ProcessorUsage { get; set; }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the uptime the of service(s).
        /// </summary>
        public TimeSpan Uptime { get; set; }
    }

    /// <summary>
    /// RoleStatus contains the state of a role
    /// </summary>
    public class RoleStatus
    {
        /// <summary>
        /// Gets or sets the status of the role. It can be started, stopped or some thing in between.
        /// </summary>
        public ServiceStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the version of the role. 
        /// </summary>
        public Version Version { get; set; }
    }

    /// <summary>
    /// ServerInfo contains information about the server, that hosted EvdaDor.
    /// </summary>
    public sealed class ServerInfo
    {
        /// <summary>
        /// Gets or sets the NetBIOS name of the server.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the version of the EvdaDor Server instance.
        /// </summary>
        public Version Version { get; set; }
    }

    /// <summary>
    /// ServerStatistics contains general information about the server CPU, memory and disk usage.
    /// </summary>
    [Serializable]
    public class ServerStatistics
    {
        /// <summary>
        /// Gets or sets a collection of the fixed disks of the server
        /// </summary>
        public IList<DiskInfo> Disks { get; set; }

        /// <summary>
        /// Gets or sets a collection of the services installed on the server.
        /// </summary>
        public IList<ServiceInfo> Services { get; set; }

        /// <summary>
        /// Gets or sets the overall Memory and CPU usage of the server.
        /// </summary>
        public SystemInfo System { get; set; }
    }

    /// <summary>
    /// ServiceInfo contains information about a service including the name, state, CPU and memory usage.
    /// </summary>
    [Serializable]
    public class ServiceInfo : MemoryAndProcessorInfo
    {
        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the status of the service.
        /// </summary>
        public ServiceStatus Status { get; set; }
    }

    /// <summary>
    /// ServiceNotFoundException indicates that the requested service can't be found.
    /// </summary>
    [Serializable]
    public class ServiceNotFoundException : Exception
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        public ServiceNotFoundException()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">A message that informed, which service was requested.</param>
        public ServiceNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">A message that informed, which service was requested.</param>
        /// <param name="inner">A message of the firing this exception.</param>
        public ServiceNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// ServiceStatistic contains general information about the services CPU, memory and disk usage.
    /// </summary>
    public class ServiceStatistic
    {
        /// <summary>
        /// Gets or sets a collection of the fixed disks of the service
        /// </summary>
        public IList<DiskInfo> Disks { get; set; }

        /// <summary>
        /// Gets or sets a collection of the services. In this list is normaly just one service to find.
        /// </summary>
        public IList<ServiceInfo> Services { get; set; }
    }

    /// <summary>
    /// SystemInfo contains information about the overall memory and CPU state.
    /// </summary>
    [Serializable]
    public class SystemInfo : MemoryAndProcessorInfo
    {
        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the memory used in percentage.
        /// </summary>
        public float MemoryUsagePercentage { get; set; }
    }
}
