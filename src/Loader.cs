using UnityEngine;

/// <summary>
/// Starts the game from the menu scene: once a run, it reads the save back (or begins a new game
/// when nothing is saved) and starts the ads.
/// </summary>
public class Loader : MonoBehaviour {
	public string BannerId;
	public string InterstitialId;

	void Awake () {
		// Utils.ins outlives scene loads, so a return to the menu does not read the save again.
		if (Utils.ins == null) {
			if (PlayerPrefs.HasKey (Utils.serializeObjPrefs))
				Utils.ins = Utils.LoadFromXMLString (PlayerPrefs.GetString (Utils.serializeObjPrefs));
			else
				Utils.ins = new UsersData ();
			AdsManager.Instance.InitAdmob (BannerId, InterstitialId);
		}
	}
}
