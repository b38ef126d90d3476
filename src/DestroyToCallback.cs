/*
 * Reports its own GameObject to subscribed handlers when destroyed, letting other scripts observe
 * deaths.
 */
using UnityEngine;

public class DestroyToCallback : MonoBehaviour
{
	public System.Action <GameObject> handler;
	
	void OnDestroy ()
	{
		if (handler != null)
		{
			handler (gameObject);
		}
	}
}
