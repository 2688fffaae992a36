// Stand-in for the maker's library SelvoVan.CommonClasses: the members that the plug-in and the host call.
using System;
using System.Reflection;
using System.Threading;

namespace SelvoVan.CommonClasses
{
    /// <summary>
    /// A delegate without parameters or result.
    /// </summary>
    public delegate void GenericDelegate();

    /// <summary>
    /// An exception that a subscriber throws to have it reach the one who fired the event.
    /// </summary>
    public class EventsHelperPassThroughException : Exception
    {
        /// <summary>
        /// Creates a new instance of the EventsHelperPassThroughException.
        /// </summary>
        /// <param name="message">The message for the user.</param>
        public EventsHelperPassThroughException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Fires events to each of their subscribers in turn.
    /// </summary>
    public static class EventsHelper
    {
        /// <summary>
        /// Calls each subscriber of the event; one subscriber's failure does not keep the others from being called,
        /// only an EventsHelperPassThroughException reaches the caller.
        /// </summary>
        /// <param name="handlers">The event's subscribers, or null.</param>
        /// <param name="args">The arguments for each subscriber.</param>
        public static void Fire(Delegate handlers, params object[] args)
        {
            if (handlers == null)
            {
                return;
            }

            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(args);
                }
                catch (TargetInvocationException exception)
                {
                    if (exception.InnerException is EventsHelperPassThroughException)
                    {
                        throw exception.InnerException;
                    }
                }
            }
        }

        /// <summary>
        /// Fires the event on another thread and returns at once.
        /// </summary>
        /// <param name="handlers">The event's subscribers, or null.</param>
        /// <param name="args">The arguments for each subscriber.</param>
        public static void FireAsync(Delegate handlers, params object[] args)
        {
            ThreadPool.QueueUserWorkItem(delegate { Fire(handlers, args); });
        }
    }
}
