/*
 * Event-system target that receives an array of sprites to bind.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public interface ISpriteBindingTarget:IEventSystemHandler
{
 void Bind(Sprite[] sprites);
}
