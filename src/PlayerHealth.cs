using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int startingHealth = 100;
	public float currentHealth;

	public void TakeDamage(int amount)
	{
	}

	public void setPlayerHealthSlider()
	{
	}

	public void SetBloodImage()
	{
	}
}
