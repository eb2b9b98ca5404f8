using UnityEngine;

/// <summary>
/// The music, kept from the first scene on. It is muted while PlayerPrefs bgmoff is 1.
/// </summary>
public class bgm : MonoBehaviour
{
	public static bgm instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		audio.Play();
		SetBgm();
	}

	public void SetBgm()
	{
		audio.mute = PlayerPrefs.GetInt("bgmoff") == 1;
	}
}
