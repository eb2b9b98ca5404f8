using UnityEngine;

/// <summary>
/// A hit sent to a monster: type is "body", "head", "scene" or "npc".
/// </summary>
public class DamagePackage
{
	public int Damage;
	public Vector3 Normal;
	public Vector3 Direction;
	public Vector3 Position;
	public string type;
}
