/*
 * Lists three kinds of harm: collision, projectile and kill zone.
 */
using UnityEngine;
 
public enum HarmType {
	Collision,
	Projectile,
	KillZone
}
