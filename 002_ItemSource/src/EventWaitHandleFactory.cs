/*
 * Creates or opens named auto-reset events, picking the name format by kind and filling it with
 * the id. Events with the same name share one kernel object, so one side can make it with
 * CreateEvent and another reach it with OpenEvent. Any kind other than Request or Response uses
 * the third format.
 */
using System.Security.AccessControl;
using System.Threading;

internal static partial class EventWaitHandleFactory
{
    private static string requestEventNameFormat = StringResourceLoader.LookupString(-622421657);
    private static string responseEventNameFormat = StringResourceLoader.LookupString(-622421680);
    private static string otherEventNameFormat = StringResourceLoader.LookupString(-622421571);

    /// <summary>
    /// New events start unsignaled. The id is formatted as unsigned, so -1 becomes 4294967295; both
    /// methods cast the same way, so their names match.
    /// </summary>
    public static EventWaitHandle CreateEvent(EventWaitHandleFactory.EventKind kind, int id)
    {
        switch (kind)
        {
            case EventWaitHandleFactory.EventKind.Request:
                return new EventWaitHandle(false, EventResetMode.AutoReset, string.Format(requestEventNameFormat, (uint)id));

            case EventWaitHandleFactory.EventKind.Response:
                return new EventWaitHandle(false, EventResetMode.AutoReset, string.Format(responseEventNameFormat, (uint)id));

            default:
                break;
        }
        return new EventWaitHandle(false, EventResetMode.AutoReset, string.Format(otherEventNameFormat, (uint)id));
    }

    /// <summary>
    /// OpenExisting fails if no event with that name exists yet, so CreateEvent for the same kind
    /// and id must run first.
    /// </summary>
    public static EventWaitHandle OpenEvent(EventWaitHandleFactory.EventKind kind, int id)
    {
        switch (kind)
        {
            case EventWaitHandleFactory.EventKind.Request:
                return EventWaitHandle.OpenExisting(string.Format(requestEventNameFormat, (uint)id), EventWaitHandleRights.FullControl);

            case EventWaitHandleFactory.EventKind.Response:
                return EventWaitHandle.OpenExisting(string.Format(responseEventNameFormat, (uint)id), EventWaitHandleRights.FullControl);

            default:
                break;
        }
        return EventWaitHandle.OpenExisting(string.Format(otherEventNameFormat, (uint)id), EventWaitHandleRights.FullControl);
    }
}
