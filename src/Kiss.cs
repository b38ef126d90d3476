/*
 * A kiss projectile that paralyzes any KissReceiver it collides with in 2D, using its own duration
 * settings.
 */
using UnityEngine;

public class Kiss : MonoBehaviour
{
	public float durationAdd = 0f;
	public float durationMultiplier = 1f;
	
	public bool destroyOnContact = true;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	
	void OnCollisionEnter2D (Collision2D col)
	{
		var receiver = col.gameObject.GetComponent <KissReceiver> ();
		
		if (receiver != null)
		{
			// The argument order is multiplier first, then addition.
			receiver.Kiss (durationMultiplier, durationAdd);
		}
		
		// This runs on any contact, whether or not a receiver was hit.
		if (destroyOnContact)
		{
			Destroy (gameObject);
		}
	}
}
