/*
 * Shows the player's gold and gem counts on two labels, filled at start; SetUI is public so it can
 * be rerun whenever those values change.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Gold_Form : MonoBehaviour {

    public UILabel Label_Gold;
    public UILabel Label_Gem;
    

    // Use this for initialization
    void Start () {
        SetUI();
    }

    public void SetUI()
    {
        int hadmoney;
        int hadgem;

        hadmoney = Singleton<DataManagers>.Instance.gameData.GOLD;
        hadgem = Singleton<DataManagers>.Instance.gameData.GEM;

        Label_Gold.text = string.Empty + hadmoney;
        Label_Gem.text = string.Empty + hadgem;
    }
}
