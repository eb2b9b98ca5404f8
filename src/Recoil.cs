using UnityEngine;

public class Recoil : MonoBehaviour
{
	public void StartRecoil(float duration, float pitch, float speed)
	{
	}
}
