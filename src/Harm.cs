/*
 * Damages any object carrying a Health component that this object touches, through 2D or 3D
 * collisions and triggers. Without continuousDamage, the full value is dealt once on each enter
 * event. With it, value times deltaTime is dealt on every stay event, so damage builds up per
 * second of contact. Health itself refuses a second hit from the same harmer within one physics
 * step.
 */
using UnityEngine;

public class Harm : MonoBehaviour
{
	[System.Serializable]
	public class HarmInfo
	{
		public HarmType type;
		public string tag = string.Empty;
	}
	
	public HarmInfo qualities;
	
	public float value = 1f;
	
	public bool continuousDamage;
	
	public bool destroyOnHit = false;
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (!continuousDamage)
		{
			sendHarm (coll.gameObject);
		}
	}
	
	void OnCollisionStay2D (Collision2D coll)
	{
		if (continuousDamage)
		{
			// Example: value 2 and a delta of 0.02 deal 0.04 per call, about 2 per second of
			// contact.
			sendHarm (coll.gameObject, Time.deltaTime);
		}
	}
	
	void OnTriggerEnter2D (Collider2D otherCol)
	{
		if (!continuousDamage)
		{
			sendHarm (otherCol.gameObject);
		}
	}
	
	void OnTriggerStay2D (Collider2D otherCol)
	{
		if (continuousDamage)
		{
			sendHarm (otherCol.gameObject, Time.deltaTime);
		}
	}
	
	
	
	void OnCollisionEnter (Collision coll)
	{
		if (!continuousDamage)
		{
			sendHarm (coll.gameObject);
		}
	}
	
	void OnCollisionStay (Collision coll)
	{
		if (continuousDamage)
		{
			sendHarm (coll.gameObject, Time.deltaTime);
		}
	}
	void OnTriggerEnter (Collider otherCol)
	{
		if (!continuousDamage)
		{
			sendHarm (otherCol.gameObject);
		}
	}
	
	void OnTriggerStay (Collider otherCol)
	{
		if (continuousDamage)
		{
			sendHarm (otherCol.gameObject, Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Returns true when the target has a Health, even if that Health rejected the harm. modifier
	/// scales the value for the per-second stay events.
	/// </summary>
	bool sendHarm (GameObject obj, float modifier = 1f)
	{
		Health health = obj.GetComponent <Health> ();
	
		bool didHit = false;
		bool didHarm = false;
		
		if (health != null)
		{
			didHarm = health.ApplyHarm (qualities, value * modifier, gameObject);
		
			didHit = true;
		}
		
		// Self-destruction happens only when harm was actually accepted. Zeroing our own Health
		// lets a Destructible notice on its next Update; without a Health, Destructible.Destruct
		// is called directly.
		if (destroyOnHit)
		{
			if (didHarm)
			{
				Health ownerHealth = GetComponent <Health> ();
			
				if (ownerHealth != null)
				{
					ownerHealth.current = 0f;
				}
				else
				{
					Destructible destructible = GetComponent <Destructible> ();
	
					if (destructible != null)
					{
						destructible.Destruct ();
					}
				}
			}
		}
		
		return didHit;
	}
}
