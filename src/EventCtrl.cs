using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands named events, such as "VideoAdsRewarded", to the listeners added for them.
/// </summary>
public class EventCtrl : MonoBehaviour
{
    public delegate void EventListener(object sender, object data);

    /* fields */
    private readonly Dictionary<string, EventListener> listeners = new Dictionary<string, EventListener>();

    /* class variables */
    public static EventCtrl Instance { get; private set; }

    /* Unity method */
    private void Awake()
    {
        Instance = this;
    }

    /* Method */
    public void AddListener(string eventName, EventListener listener)
    {
        listeners.TryGetValue(eventName, out EventListener current);
        listeners[eventName] = current + listener;
    }

    public void RemoveListener(string eventName, EventListener listener)
    {
        if (listeners.TryGetValue(eventName, out EventListener current))
        {
            listeners[eventName] = current - listener;
        }
    }

    public void FireEvent(string eventName, object sender, object data = null)
    {
        // The listeners of the moment; one that removes itself while handling still gets it once.
        if (listeners.TryGetValue(eventName, out EventListener current) && current != null)
        {
            current(sender, data);
        }
    }
}
