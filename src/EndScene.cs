using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result screen, scene 3. A win opens the next level and shows the points for the time left.
/// </summary>
public class EndScene : MonoBehaviour {
	public GameObject wonPanel;
	public GameObject lostPanel;
	public Text scoreText;

	void Start () {
		if (Utils.ins.isCurrLevelCleared) {
			wonPanel.SetActive (true);
			// Level n opens when more than n-2 levels are unlocked, so winning level n opens n+1.
			if (Utils.ins.Total_Lvl_Unlocked < Utils.ins.Current_Lvl)
				Utils.ins.Total_Lvl_Unlocked = Utils.ins.Current_Lvl;
			scoreText.text = Utils.ins.time_Remaining.ToString ();
		} else {
			lostPanel.SetActive (true);
		}
		Utils.SerializeObject (Utils.ins);
	}

	/// <summary>
	/// FromEndScene makes the menu open the level picker.
	/// </summary>
	public void backToLevels () {
		Utils.ins.FromEndScene = true;
		Utils.SerializeObject (Utils.ins);
		Application.LoadLevel (0);
	}

	public void playAgain () {
		Application.LoadLevel (2);
	}
}
