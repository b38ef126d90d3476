/*
 * Forwards 2D and 3D trigger entries to a handler, passing the entering object and this object.
 */
using UnityEngine;

public class OverlapToCallback : MonoBehaviour
{
	/// <summary>
	/// Being a delegate, the handler can hold several subscribers added with +=.
	/// </summary>
	public delegate void OverlapCallback (GameObject enteringObject, GameObject enteredObject);

	public OverlapCallback handler;
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if (handler != null)
		{
			handler (col.gameObject, gameObject);
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (handler != null)
		{
			handler (col.gameObject, gameObject);
		}
	}
}
