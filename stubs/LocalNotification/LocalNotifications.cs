// Stand-in for the device's local-notification service: nothing is shown; reminders are kept in
// LocalNotifications.Scheduled and printed as "[notify] ...".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace LocalNotification
{
    public class ScheduledNotification
    {
        public int id;
        public string title;
        public string body;
        public double delaySeconds;
    }

    public static class LocalNotifications
    {
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        // A reminder with the same id replaces the earlier one, as on the devices.
        public static void Schedule(int id, string title, string body, double delaySeconds)
        {
            Scheduled.RemoveAll(n => n.id == id);
            Scheduled.Add(new ScheduledNotification { id = id, title = title, body = body, delaySeconds = delaySeconds });
            EngineHost.Output(string.Format(CultureInfo.InvariantCulture, "[notify] #{0} in {1:0.#} s: {2} - {3}", id, delaySeconds, title, body));
        }

        public static void Cancel(int id)
        {
            if (Scheduled.RemoveAll(n => n.id == id) > 0) EngineHost.Output("[notify] #" + id + " cancelled");
        }

        public static void CancelAll()
        {
            if (Scheduled.Count == 0) return;
            Scheduled.Clear();
            EngineHost.Output("[notify] all cancelled");
        }
    }
}
