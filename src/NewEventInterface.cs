using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Click registration on UI objects. "onClick" puts a NewEventListener on the object; it holds one
/// handler, so registering the same object again replaces the handler. "ButtononClick" sets the
/// object's Button.onClick to the callback instead.
/// </summary>
public static class NewEventInterface
{
    public enum event_type
    {
        onClick
    }

    public delegate void VoidDelegate(Transform tr);

    public static void AddOnEvent(Transform tr, VoidDelegate callback, string type = "onClick")
    {
        if (type == "ButtononClick")
        {
            Button btn = tr.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => callback(tr));
        }
        else if (type == "onClick")
        {
            NewEventListener.Get(tr.gameObject).SetClick(callback);
        }
    }

    public static void AddOnEvent(Transform tr, VoidDelegate callback, event_type type)
    {
        if (type == event_type.onClick)
        {
            AddOnEvent(tr, callback, "onClick");
        }
    }
}

/// <summary>
/// The click listener NewEventInterface and EventInterface put on an object: a click calls the
/// handler with the object's Transform. The handler is not copied by Instantiate, so a copy of the
/// object does nothing until it is registered itself.
/// </summary>
public class NewEventListener : MonoBehaviour, IPointerClickHandler
{
    NewEventInterface.VoidDelegate onClick;

    public static NewEventListener Get(GameObject go)
    {
        NewEventListener listener = go.GetComponent<NewEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<NewEventListener>();
        }
        return listener;
    }

    public void SetClick(NewEventInterface.VoidDelegate callback)
    {
        onClick = callback;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(transform);
        }
    }
}
