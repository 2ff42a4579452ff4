/*
 * Static helpers that attach or remove click handlers on UI GameObjects. The two Add overloads
 * pass either a plain delegate or a data-carrying action to
 * EventTriggerListener.SetOnPointerClick, and they log and return on a null object. Remove
 * destroys any EventTriggerListener and NGUI UIEventListener components on the object.
 */
using UnityEngine;
using System;


namespace Eel
{
	public static class UIInterfaceScript
	{

		public static void AddClickEventTrigger(GameObject ButtonObject,  EventTriggerListener.VoidDelegate onClick)
		{


			if(ButtonObject == null)
			{
				Debuger.Log("ButtonObject---null");
				return;
			}


			// Passes nulls for the data-callback and data slots, which this overload does not use.
			EventTriggerListener.Get(ButtonObject).SetOnPointerClick(onClick,null,null);

		}
		public static void AddClickEventTrigger(GameObject ButtonObject,  Action<object> onClickData,object data)
		{
			
			
			if(ButtonObject == null)
			{
				Debuger.Log("ButtonObject---null");
				return;
			}
			
			
			EventTriggerListener.Get(ButtonObject).SetOnPointerClick(null,onClickData,data);
			
		}


		public static void RemoveClickEventTrigger(GameObject ButtonObject)
		{
			if(ButtonObject == null)
			{
				return;
			}
			
			
			EventTriggerListener component = ButtonObject.GetComponent<EventTriggerListener>();
			
			if (component != null)
			{
				GameObject.Destroy(component);
			}


		
			
			UIEventListener uiEventListenerNGUI = ButtonObject.GetComponent<UIEventListener>();
			if (uiEventListenerNGUI != null)
			{
				GameObject.Destroy(uiEventListenerNGUI);
			}
			

		}




	}


}
