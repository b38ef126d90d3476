/*
 * Watches a Health component each frame. Once it reaches zero or below, Destruct spawns the
 * optional death object as a sibling with the same pose, then destroys this object.
 */
using UnityEngine;

public class Destructible : MonoBehaviour
{
	public Health health;
	public bool isDead = false;
	
	public GameObject deathSpawn;
	
	void Start ()
	{
		if (health == null)
		{
			health = gameObject.GetComponent <Health> ();
		}
	}
	
	void Update ()
	{
		if (health.current <= 0f)
		{
			Destruct ();
		}
	}
	
	public void Destruct ()
	{
		// Update and Harm can both call this repeatedly before the destroy takes effect; the flag
		// makes later calls do nothing.
		if (isDead == true)
		{
			return;
		}
		
		if (deathSpawn != null)
		{
			GameObject newObject = Instantiate (deathSpawn);
			newObject.transform.parent = transform.parent;
			newObject.transform.position = transform.position;
			newObject.transform.rotation = transform.rotation;
		}
		
		Destroy (gameObject);
		
		isDead = true;
	}
}
