using SolvoVik;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every method body is empty, so calls have no effect.
/// </summary>
public class NotificationUtil : Singleton<NotificationUtil>
{
    public void RegisterNotification()
    {
    }

    public void NotificationMessage(int index, string ticker, string title, string content, double sec)
    {
    }

    public void CleanNotification(int index)
    {
    }
}
