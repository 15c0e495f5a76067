using UnityEngine;

/// <summary>
/// Click registration by message: a click on target sends methodName to receiver with target as
/// its argument. It shares NewEventInterface's listener, so an object holds one handler.
/// </summary>
public static class EventInterface
{
    public static void AddOnEvent(GameObject target, GameObject receiver, string methodName, NewEventInterface.event_type type = NewEventInterface.event_type.onClick)
    {
        NewEventInterface.AddOnEvent(target.transform, (tr) =>
        {
            receiver.SendMessage(methodName, target);
        }, type);
    }
}
