using UnityEngine;
public class Adpopcon_Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The plugin is initialised before the application and session calls that use it.
		IgaworksUnityPluginAOS.InitPlugin ();
		IgaworksUnityPluginAOS.Common.startApplication ();
		IgaworksUnityPluginAOS.Common.startSession ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
