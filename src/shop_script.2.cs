/*
 * Sells in-app products through Google Play billing and applies each confirmed purchase to the
 * saved game data. Start registers the product list and a success handler that turns a product id
 * back into its list index; purchase_inapp starts a purchase by index, and BuySuccess grants the
 * rewards for that index, reports it to analytics, saves and refreshes the gold display.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Prime31;
using UnityEngine.Cloud.Analytics;
 
public class shop_script : MonoBehaviour {

    public GameObject UI_GEMUP;
    public GameObject UI_GOLDUP;
    public GameObject GoldUIForm;
    /// <summary>
    /// Kept so OnDestroy can remove exactly the delegate added in Start; a new lambda there would
    /// not match and the handler would stay subscribed.
    /// </summary>
    System.Action<string> purchased;

    void Start()
    {
        //set up the billing service
        string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        Prime31.GoogleIAB.init(publicKey);
        //query the purchased item
        string[] skus = { "com.evmetia.pixelfps.100gem", "com.evmetia.pixelfps.500gem", "com.evmetia.pixelfps.1000gem"
                         , "com.evmetia.pixelfps.5000gem", "com.evmetia.pixelfps.starterpack" , "com.evmetia.pixelfps.minigun"};
        Prime31.GoogleIAB.queryInventory(skus);
        // An id missing from the list gives index -1, which matches no case, so only the first-buy
        // check, save and refresh run.
        Prime31.GoogleIAB.purchaseSucceeded += purchased = sku => BuySuccess(System.Array.IndexOf(skus, sku));
    }

    void OnDestroy()
    {
        Prime31.GoogleIAB.purchaseSucceeded -= purchased;
    }

    void purchase_inapp(int i)
    {
        // Indexes outside 0 to 5 start no purchase.
        switch(i)
        {
            case 0:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.100gem");
                break;
            case 1:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.500gem");
                break;
            case 2:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.1000gem");
                break;
            case 3:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.5000gem");
                break;
            case 4:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.starterpack");
                break;
            case 5:
                Prime31.GoogleIAB.purchaseProduct("com.evmetia.pixelfps.minigun");
                break; 
        }

    }

    void BuySuccess(int itemnum)
    {
        switch (itemnum)
        {
            case 0:
                Singleton<DataManagers>.Instance.gameData.GEM += 100;
                UnityAnalytics.Transaction("100GEM", new decimal(0.99), "USD");
                GameObject UIGEM = Instantiate(UI_GEMUP) as GameObject;
                IgaworksUnityPluginAOS.Adbrix.buy("Gem_100");
                UIGEM.SendMessage("GOLDUP", 100);
                break;
            case 1:
                Singleton<DataManagers>.Instance.gameData.GEM += 500;
                UnityAnalytics.Transaction("500GEM", new decimal(4.99), "USD");
                GameObject UIGEM2 = Instantiate(UI_GEMUP) as GameObject;
                IgaworksUnityPluginAOS.Adbrix.buy("Gem_500");
                UIGEM2.SendMessage("GOLDUP", 500);
                break;
            case 2:
                // Each popup is sent the same amount that was added, here 1100 gems.
                Singleton<DataManagers>.Instance.gameData.GEM += 1100;
                UnityAnalytics.Transaction("1000GEM", new decimal(9.99), "USD");
                GameObject UIGEM3 = Instantiate(UI_GEMUP) as GameObject;
                IgaworksUnityPluginAOS.Adbrix.buy("Gem_1000");
                UIGEM3.SendMessage("GOLDUP", 1100);
                break;
            case 3:
                Singleton<DataManagers>.Instance.gameData.GEM += 6000;
                UnityAnalytics.Transaction("5000GEM", new decimal(49.99), "USD");
                GameObject UIGEM4 = Instantiate(UI_GEMUP) as GameObject;
                IgaworksUnityPluginAOS.Adbrix.buy("Gem_5000");
                UIGEM4.SendMessage("GOLDUP", 6000);
                break;
            case 4:
                // The starter pack adds 500 gems and 3000 gold, unlocks two weapons, and sets a
                // PlayerPrefs flag recording that it was bought.
                Singleton<DataManagers>.Instance.gameData.GEM += 500;
                Singleton<DataManagers>.Instance.gameData.GOLD += 3000;
                Singleton<DataManagers>.Instance.gameData.W1_Have[1] = true;
                Singleton<DataManagers>.Instance.gameData.W4_Have[2] = true;
                UnityAnalytics.Transaction("StarterKit", new decimal(4.99), "USD");
                IgaworksUnityPluginAOS.Adbrix.buy("StarterKit");
                GameObject UIGEM5 = Instantiate(UI_GEMUP) as GameObject;
                UIGEM5.SendMessage("GOLDUP", 500);
                GameObject UIGOLD = Instantiate(UI_GOLDUP) as GameObject;
                UIGOLD.SendMessage("GOLDUP", 3000);
                PlayerPrefs.SetInt("INAPP_STARTERKIT", 1);
                break; 
            case 5:
                // Saves right away and then loads the Weapon scene instead of showing a popup.
                Singleton<DataManagers>.Instance.gameData.W1_Have[10] = true;
                Singleton<DataManagers>.Instance.SaveData();
                UnityAnalytics.Transaction("MiniGun", new decimal(14.99), "USD");
                IgaworksUnityPluginAOS.Adbrix.buy("MiniGun");
                Application.LoadLevel("Weapon");
                break;
        }

        // GetInt returns 0 when the key is absent, so the first-time event is sent on the first
        // successful purchase and the flag stops later reports.
        if (PlayerPrefs.GetInt("FirstBuy") == 0)
        {
            PlayerPrefs.SetInt("FirstBuy", 1);
            IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Buy_Inapp");
        }

       
        // Every purchase ends here, persisting the new totals and asking the gold form to redraw
        // its labels.
        Singleton<DataManagers>.Instance.SaveData();
        GoldUIForm.SendMessage("SetUI");
    }
}
