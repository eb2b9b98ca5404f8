/*
 * Keeps one material slot's count label and icon current by rereading the shared game data every
 * half second.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Inventory_Material : MonoBehaviour {

    public UILabel Label_Number;
    public UISprite Sprite_This;

    public int ThisMaterialNum;

    // Use this for initialization
    void Start () {
        InvokeRepeating("SetNumber", 0, 0.5f);
    }

    void SetNumber()
    {
        Label_Number.text = string.Empty + Singleton<DataManagers>.Instance.gameData.MAT_Have[ThisMaterialNum];
        // Icon names follow the material index, so material 3 uses the sprite "m3".
        Sprite_This.spriteName = "m" + ThisMaterialNum;
    }
}
