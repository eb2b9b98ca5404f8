using UnityEngine;

/// <summary>
/// The player's health. A hit flashes the damage image; at 0 the game is over, once.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public int startingHealth = 100;
	public float currentHealth;
	public UISlider healthSlider;
	public UISprite damageImage;
	public GameObject bloodImage;
	public float flashSpeed = 5f;
	public Color flashColour = new Color(1f, 0f, 0f, 0.1f);

	bool damaged;
	bool isDead;

	void Awake()
	{
		currentHealth = startingHealth;
		setPlayerHealthSlider();
	}

	void Update()
	{
		if (damaged)
			damageImage.color = flashColour;
		else
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
		damaged = false;
	}

	public void TakeDamage(int amount)
	{
		if (isDead)
			return;
		damaged = true;
		currentHealth -= amount;
		setPlayerHealthSlider();
		if (currentHealth <= 0 && GameManager.Instance.gameOverFlag == false)
		{
			isDead = true;
			GameManager.Instance.state = GAME_STATE.OVER;
			GameManager.Instance.showGameOverMessage();
		}
	}

	public void setPlayerHealthSlider()
	{
		healthSlider.value = currentHealth / startingHealth;
	}

	public void SetBloodImage()
	{
		bloodImage.SetActive(true);
	}
}
