using UnityEngine;

/// <summary>
/// An item a monster may drop, with its chance in percent.
/// </summary>
[System.Serializable]
public class DropBlockInfo
{
	public int chance;
	public GameObject itemObject;
}
