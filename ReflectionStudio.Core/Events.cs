using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Events
{
    public enum StatusEventType { StartProgress, StopProgress }

    public class StatusEventArgs : EventArgs
    {
        public string Message;
        public StatusEventType Type;
    }

    /// <summary>
    /// Hands the documents' status messages to the shell's status line.
    /// </summary>
    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public event EventHandler<StatusEventArgs> OnStatusChange;

        public void RaiseStatus(string message, StatusEventType type)
        {
            OnStatusChange?.Invoke(this, new StatusEventArgs { Message = message, Type = type });
        }
    }

    /// <summary>
    /// Writes errors to the trace log.
    /// </summary>
    public static class Tracer
    {
        public static void Error(string message, Exception exception)
        {
            Trace.TraceError("{0}{1}{2}", message, Environment.NewLine, exception);
        }
    }
}
