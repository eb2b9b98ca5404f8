/*
 * Picks one random tip at start and shows it in the saved language, using that language's font.
 */
using UnityEngine;

public class Tip_Script : MonoBehaviour {

    public UILabel Label_Tip;
    string TipText;

    public Font[] UIFONT;

    public int MaxTipNum;
    int LanguageNum;


    public string[] Tip_EN;
    public string[] Tip_KR;
    public string[] Tip_JP;
    public string[] Tip_CA;
    public string[] Tip_TH;

    // Use this for initialization
    void Start () {
        // A missing "Language" key reads as 0, so English is the default; the value also indexes
        // UIFONT, which needs one font per language.
        LanguageNum = PlayerPrefs.GetInt("Language");
        SetTip();
    }

    void SetTip()
    {
        // The upper bound is exclusive, so with MaxTipNum 5 the index runs 0 to 4 and each
        // language array needs at least MaxTipNum tips.
        int num = Random.Range(0, MaxTipNum);
        Label_Tip.trueTypeFont = UIFONT[LanguageNum];

        switch(LanguageNum)
        {
            case 0:
                TipText = Tip_EN[num];
                break;
            case 1:
                TipText = Tip_KR[num];
                break;
            case 2:
                TipText = Tip_JP[num];
                break;
            case 3:
                TipText = Tip_CA[num];
                break;
            case 4:
                TipText = Tip_TH[num];
                break;
        }

        // For a language number above 4 no case matches and TipText stays null, so the label comes
        // out empty.
        Label_Tip.text = string.Empty + TipText;
    }
}
