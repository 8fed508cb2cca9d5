/// <summary>
/// Generic Collider Event Behaviour.
/// 
/// Provides trigger event hooks for user objects.
/// </summary>

using UnityEngine;
using UnityEngine.Events;

// ColliderEventTrigger
// Component script version of Unity3D's trigger event system
// Useful for exposing trigger events via the inspector
// Make sure at least one collider is marked as IsTrigger
public class ColliderEventTrigger : MonoBehaviour
{
	// Our collider event class
	[System.Serializable]
	public class ColliderEvent : UnityEvent<Collider>{}
	
	// Callback for when a trigger is entered
	public ColliderEvent onEnter;
	
	// Callback for staying within a trigger
	public ColliderEvent onStay;
	
	// Callback for when exiting a trigger
	public ColliderEvent onExit;
	
	/// <summary>
	/// Unity calls these only for trigger contacts. The other collider is passed to every listener
	/// set in the inspector.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider c)
	{
		onEnter.Invoke(c);
	}
	
	protected virtual void OnTriggerExit(Collider c)
	{
		onExit.Invoke(c);
	}
	
	protected virtual void OnTriggerStay(Collider c)
	{
		onStay.Invoke(c);
	}
}
