using UnityEngine;
using System.Collections;

/// <summary>
/// Kicks the camera's pitch by an angle, holds it for a moment, then turns it back at a speed in degrees a second.
/// </summary>
public class Recoil : MonoBehaviour
{
	public void StartRecoil(float holdTime, float angle, float returnSpeed)
	{
		StartCoroutine(Kick(holdTime, angle, returnSpeed));
	}

	IEnumerator Kick(float holdTime, float angle, float returnSpeed)
	{
		transform.localRotation *= Quaternion.Euler(angle, 0f, 0f);
		yield return new WaitForSeconds(holdTime);
		float left = Mathf.Abs(angle);
		while (left > 0f)
		{
			float step = Mathf.Min(left, returnSpeed * Time.deltaTime);
			transform.localRotation *= Quaternion.Euler(-Mathf.Sign(angle) * step, 0f, 0f);
			left -= step;
			yield return null;
		}
	}
}
