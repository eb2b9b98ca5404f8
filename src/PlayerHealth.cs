/*
 * Each hit lowers health and mirrors it on the slider as a fraction of the start value; the first
 * drop to zero or below ends the game, unless it is already over or the mission was cleared.
 */
using UnityEngine;

/// <summary>
/// The player's health; at 0 the game is over, once, unless it was cleared.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public int startingHealth = 100;
	public float currentHealth;
	public UISlider healthSlider;
	public GameObject bloodImage;

	bool isDead;

	void Awake()
	{
		currentHealth = startingHealth;
		setPlayerHealthSlider();
	}

	public void TakeDamage(int amount)
	{
		if (isDead)
			return;
		currentHealth -= amount;
		setPlayerHealthSlider();
		// If the game is already flagged over or cleared, isDead stays false, so later hits still
		// lower health and the slider.
		if (currentHealth <= 0 && GameManager.Instance.gameOverFlag == false && GameManager.Instance.state != GAME_STATE.MISSIONCLEAR)
		{
			isDead = true;
			GameManager.Instance.state = GAME_STATE.OVER;
			GameManager.Instance.showGameOverMessage();
		}
	}

	public void setPlayerHealthSlider()
	{
		// For example, 40 of 100 gives 0.4; a float currentHealth keeps this from rounding to 0.
		healthSlider.value = currentHealth / startingHealth;
	}

	public void SetBloodImage()
	{
		bloodImage.SetActive(true);
	}
}
