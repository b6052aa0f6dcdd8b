/*
 * Exception that carries the counter, category and instance names of a performance counter along
 * with the message, and keeps them through binary serialization. GetObjectData stores the three
 * names under fixed keys, and the private serialization constructor reads them back under the same
 * keys.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex
{
  [Serializable]
  public sealed class PerformanceCounterException : Exception
  {
    public string CounterName { get; private set; }
    public string InstanceName { get; private set; }
    public string CategoryName { get; private set; }

    /// <summary>
    /// These key strings must match the ones read in the serialization constructor, or
    /// deserialization cannot find the values.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("CounterName", CounterName);
      info.AddValue("CategoryName", CategoryName);
      info.AddValue("InstanceName", InstanceName);
    }

    /// <summary>
    /// Leaves all three names null.
    /// </summary>
    public PerformanceCounterException()
    {}

    public PerformanceCounterException(string counterName, string categoryName, string instanceName, string message)
      : base(message)
    {
      CounterName = counterName;
      CategoryName = categoryName;
      InstanceName = instanceName;
    }

    public PerformanceCounterException(string counterName, string categoryName, string instanceName, string message, Exception innerException)
      : base(message, innerException)
    {
      CounterName = counterName;
      CategoryName = categoryName;
      InstanceName = instanceName;
    }

    private PerformanceCounterException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      CounterName = info.GetString("CounterName");
      CategoryName = info.GetString("CategoryName");
      InstanceName = info.GetString("InstanceName");
    }
  }
}
