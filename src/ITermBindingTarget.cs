/*
 * Event-system target that receives a Term object to bind.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public interface ITermBindingTarget:IEventSystemHandler
{
 void Bind(Term term);
}
