/*
 * Event-system target told which KeyController was clicked on a keypad.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public interface IKeypadClickHandler:IEventSystemHandler
{
 void OnKeypadClick(KeyController sender);
}
