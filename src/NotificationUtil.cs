using SolvoVik;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands reminders on to the device's local notifications; the ticker text is not shown there.
/// </summary>
public class NotificationUtil : Singleton<NotificationUtil>
{
    // The local notifications need no registration.
    public void RegisterNotification()
    {
    }

    public void NotificationMessage(int index, string ticker, string title, string content, double sec)
    {
        LocalNotification.LocalNotifications.Schedule(index, title, content, sec);
    }

    public void CleanNotification(int index)
    {
        LocalNotification.LocalNotifications.Cancel(index);
    }
}
