using UnityEngine;

public class Lobby_Script2 : MonoBehaviour {
	
	public UILabel LABEL_GETGEM;
	
	public GameObject UI_GETGEM;

	// Use this for initialization
	void Start () {
		// The gem panel shows only if the mine is active when the scene starts.
		if (MineManager.Instance.Mine_Active) {
			UI_GETGEM.SetActive(true);
		} 
		else {
			UI_GETGEM.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The gem count is re-read every frame so the label follows changes.
		SetUI();
	}
	
	void SetUI()
	{
		LABEL_GETGEM.text = string.Empty +MineManager.Instance.GetGem;
	}
}
