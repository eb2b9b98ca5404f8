/*
 * A bullet's flight direction and speed, copied when a struct is assigned.
 */
using UnityEngine;

public struct BulletSpec
{
	public Vector3 dir;
	public float speed;
}
