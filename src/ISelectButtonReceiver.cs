/*
 * Interface for objects that receive a chosen button index through Unity's event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ISelectButtonReceiver : IEventSystemHandler
{
    void OnButtonChoose(int i);
}
