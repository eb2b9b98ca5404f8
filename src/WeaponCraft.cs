/*
 * Holds crafting data set in the inspector: four arrays of entries, each naming a gun, up to three
 * required item and count pairs, buy and upgrade prices, and how it is obtained.
 */
using UnityEngine;

public class WeaponCraft : MonoBehaviour {

    /// <summary>
    /// Serializable so Unity can show and save these entries inside the arrays below.
    /// </summary>
    [System.Serializable]
    public class Craft_Information
    {
        public string Gun_Name;
        public int Need_Itme1;
        public int Need_num1;
        public int Need_Itme2;
        public int Need_num2;
        public int Need_Itme3;
        public int Need_num3;
        public int Need_Buy_Price;
        public int Need_Upgrade_Price;
        public int Additional_Upgrade_Price;
        public BuyType BUYTYPE;
    }

    public Craft_Information[] C1_Information;
    public Craft_Information[] C2_Information;
    public Craft_Information[] C3_Information;
    public Craft_Information[] C4_Information;

    public enum BuyType
    {
        GEM,
        CRAFT,
        INAPP,
        NONE
    };
}
