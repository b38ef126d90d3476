/*
 * Carries out the player's actions as physics forces and spawns. Each frame it checks for ground
 * with a short downward raycast and switches two object groups between air and ground states.
 */
using UnityEngine;

public class KissBlowPlayer : MonoBehaviour
{
	public Rigidbody2D body;
	public float moveForce = 100f;
	public float jumpForce = 100f;
	
	public Transform groundRaycastTransform;
	
	public float maxGroundedDist = .01f;
	
	public Transform kissEmissionPoint;
	public GameObject kissSpawnPrefab;
	
	/// <summary>
	/// -1 sets every bit, so by default the ground ray hits all layers.
	/// </summary>
	public LayerMask groundLayerMask = -1;
	
	public GameObject[] objectsActivatedMidAir;
	public GameObject[] objectsDeactivatedMidAir;
	
	/// <summary>
	/// The force always points right; a negative multiplier pushes left, and 2 doubles the push.
	/// </summary>
	public void moveForward (float multiplier = 1f)
	{
		body.AddForce (Vector2.right * moveForce * multiplier);
	}
	
	public void jump ()
	{
		body.AddForce (new Vector2 (0, jumpForce));
	}
	
	public void blowKiss ()
	{
		GameObject newKiss = GameObject.Instantiate (kissSpawnPrefab);
		
		newKiss.transform.position = kissEmissionPoint.transform.position;
	}
	
	public void eatLunch ()
	{
	}
	
	public void stop ()
	{
		body.velocity = Vector2.zero;
	}
	
	public void die ()
	{
		Destroy (gameObject);
	}
	
	void Update ()
	{
		// Objects in the first group are active only while airborne and those in the second only
		// while grounded.
		var mid = !isGrounded ();
		
		foreach (var go in objectsActivatedMidAir)
		{
			go.SetActive (mid);
		}
		
		foreach (var go in objectsDeactivatedMidAir)
		{
			go.SetActive (!mid);
		}
	}
	
	bool isGrounded ()
	{
		// The ray starts at groundRaycastTransform and only reaches maxGroundedDist downward, so
		// the player counts as grounded only when very close to a collider on the masked layers.
		var raycastHit = Physics2D.Raycast (groundRaycastTransform.position, -Vector2.up, maxGroundedDist, groundLayerMask);
	
		if (raycastHit != null && raycastHit.collider != null)
		{
			return true;
		}
		
		return false;
	}
}
