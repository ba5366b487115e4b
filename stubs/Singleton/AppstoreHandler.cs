// Stand-in for the store-link plug-in's AppstoreHandler: no store here, so it logs the app it
// was asked to open.
using UnityEngine;

public class AppstoreHandler : Singleton<AppstoreHandler>
{
	public void openAppInStore(string appId) { Debug.Log("openAppInStore " + appId); }
}
