/*
 * When destroyed, spawns a prefab at this object's position and, optionally, with its rotation.
 */
using UnityEngine;

public class DestroyToSpawn : MonoBehaviour
{
	public GameObject prefabToSpawn;
	public static bool blockDeathSpawns = false;
	
	public bool matchRotation = true;
	
	void OnDestroy ()
	{
		// The static flag, shared by every instance and set on quit, together with the scene
		// check, skips spawning during application shutdown or scene unload.
		if (!blockDeathSpawns && gameObject.scene.isLoaded)
		{
			GameObject newObj = Object.Instantiate(prefabToSpawn);
			newObj.transform.position = transform.position;
			
			if (matchRotation)
			{
				newObj.transform.rotation = transform.rotation;
			}
		}
	}
	
	void OnApplicationQuit ()
	{
		blockDeathSpawns = true;
	}
}
