/*
 * Runs the menu scene, switching between the loading, main, level selection, quit and truck shop
 * panels. Start shows the loading screen, and the showmenu coroutine then reveals either the main
 * screen or, after a return from the end scene, the level selection. Level buttons check
 * Utils.ins.Total_Lvl_Unlocked, set Utils.ins.Current_Lvl and start showadmobLoadGameply, which
 * loads scene index 2. Levels 1, 7 and 12 first need a one-time coin purchase through
 * askUserToPurchase and purchase_Truck. Coins, unlocks and the music flag all live in the shared
 * static Utils.ins, which must be non-null before Start runs, and changes are saved with
 * Utils.SerializeObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main_Menu : MonoBehaviour
{
    /// <summary>
    /// Holds the background music AudioSource, which musicCnt and Start play or pause.
    /// </summary>
    public GameObject mobj;
    /// <summary>
    /// Shown only while music is off, and hidden while it plays.
    /// </summary>
    public GameObject mbtn;
    public GameObject camerass;
    public GameObject Mount_Pipe;
    public GameObject Truck_Ladder;
    public Text Coins;
    public GameObject TruckPanel;
    public Text BuyInstruc;

    /// <summary>
    /// Set in Start, so it is null until a Main_Menu has started.
    /// </summary>
    public static Main_Menu Insta;
    public GameObject QuitGameScr;
    public GameObject MainScreen;
    public GameObject Levels_Selection;
    public GameObject LoadingScreen;

    /// <summary>
    /// Start overwrites any Inspector value with this object's own AudioSources, and ButnTap plays
    /// element 0 as the click sound.
    /// </summary>
    public AudioSource[] music;
    private bool isNextLevelLoaded;
    private bool showStartapAd = false;
    private int i;
    private int j;

    private int diamondsQuantity;

    /// <summary>
    /// Keeps a held escape key from reopening the quit screen on every frame; QuitGameNo clears it.
    /// </summary>
    private bool escaped = false;

    public void musicCnt()
    {
        // Flips the saved music flag first, so the branch below acts on the new value; it is only
        // persisted when something else calls SerializeObject.
        Utils.ins.isMusic = !Utils.ins.isMusic;
        if (Utils.ins.isMusic)
        {
            mobj.GetComponent<AudioSource>().Play();
            mbtn.SetActive(false);
        }
        else
        {
            mobj.GetComponent<AudioSource>().Pause();
            mbtn.SetActive(true);
        }
    }

    // Use this for initialization
    private void Start()
    {
        AudioListener.pause = false;
        // -1 is SleepTimeout.NeverSleep, which keeps the device screen awake in the menu.
        Screen.sleepTimeout = -1;
        // Brings time back to normal speed in case the previous scene left the game paused or
        // slowed, since the menu's WaitForSeconds delays depend on it.
        if (Time.timeScale < 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        Insta = this;
        MainScreen.SetActive(false);
        Levels_Selection.SetActive(false);
        LoadingScreen.SetActive(true);
        i = 1;
        j = 1;
        music = GetComponents<AudioSource>();
        // Resets the level to 0, so no purchase prompt or level is selected until a level button
        // sets it.
        Utils.ins.Current_Lvl = 0;
        StartCoroutine(showmenu());

        // The mounted pipe model is shown once 6 or more levels are unlocked.
        if (Utils.ins.Total_Lvl_Unlocked >= 6)
        {
            Mount_Pipe.SetActive(true);
        }

        if (Utils.ins.isMusic)
        {
            mobj.GetComponent<AudioSource>().Play();
            mbtn.SetActive(false);
        }
        else
        {
            mobj.GetComponent<AudioSource>().Pause();
            mbtn.SetActive(true);
        }
    }

    public void ButnTap()
    {
        music[0].Play();
    }

    private void Update()
    {
        // Refreshed every frame, so coin changes from purchase_Truck show up at once.
        Coins.text = Utils.ins.totalCoins.ToString();
        // GetKey stays true on every frame while the key is held, so the escaped flag is what
        // limits this to one switch; it only acts while the main screen is visible.
        if (Input.GetKey("escape"))
        {
            if (!escaped)
            {
                if (MainScreen.activeInHierarchy)
                {
                    ButnTap();
                    MainScreen.SetActive(false);
                    QuitGameScr.SetActive(true);
                    escaped = true;
                }
            }
        }
    }

    private IEnumerator showmenu()
    {
        // The short wait lets the loading screen render for at least a frame before the next panel
        // replaces it.
        yield return new WaitForSeconds(.01f);

        if (!Utils.ins.FromEndScene)
        {
            MainScreen.SetActive(true);
            LoadingScreen.SetActive(false);
        }
        else
        {
            if (AdsManager.Instance != null) AdsManager.Instance.HideBanner();
            Levels_Selection.SetActive(true);
            LoadingScreen.SetActive(false);
            // Clears and saves the flag, so the next time the menu opens it shows the main screen.
            Utils.ins.FromEndScene = false;
            Utils.SerializeObject(Utils.ins);
        }
    }

    /// <summary>
    /// Opens the truck shop for the selected level. The instruction text is cleared first, so for
    /// any level other than 1, 7 or 12 it stays empty.
    /// </summary>
    private void askUserToPurchase()
    {
        camerass.SetActive(true);
        Levels_Selection.SetActive(false);
        BuyInstruc.text = string.Empty;
        TruckPanel.SetActive(true);

        if (Utils.ins.Current_Lvl == 1)
        {
            BuyInstruc.text = "Hey welcome to the game, Purchase truck with <color=yellow>25000  </color>Coins to continue.";
        }
        if (Utils.ins.Current_Lvl == 7)
        {
            Mount_Pipe.SetActive(true);
            BuyInstruc.text = "Hey we need to upgrade our Truck, Buy mounted pipe with  <color=red>5600 </color>Coins.";
        }

        if (Utils.ins.Current_Lvl == 12)
        {
            Truck_Ladder.SetActive(true);
            BuyInstruc.text = "For next Levels we need Ladder, Buy with <color=yellow>15600 </color>Coins to continue.";
        }
    }

    public void purchase_Truck()
    {
        // Each branch charges only if the item is not owned yet and the coins cover the price. For
        // example, 6000 coins at level 7 leave 400 coins and set isMountedUnlocked.
        if (Utils.ins.Current_Lvl == 1)
        {
            if (!Utils.ins.isTruckUnlocked)
            {
                if (Utils.ins.totalCoins >= 20000)
                {
                    Utils.ins.totalCoins -= 20000;
                    Utils.ins.isTruckUnlocked = true;
                }
            }
        }
        else if (Utils.ins.Current_Lvl == 7)
        {
            if (!Utils.ins.isMountedUnlocked)
            {
                if (Utils.ins.totalCoins >= 5600)
                {
                    Utils.ins.totalCoins -= 5600;
                    Utils.ins.isMountedUnlocked = true;
                }
            }
        }
        else if (Utils.ins.Current_Lvl == 12)
        {
            if (!Utils.ins.isLAdderUnlocked)
            {
                if (Utils.ins.totalCoins >= 15600)
                {
                    Utils.ins.totalCoins -= 15600;
                    Utils.ins.isLAdderUnlocked = true;
                }
            }
        }
        // Saves and starts loading the level whether or not a purchase happened. The coroutine is
        // started by its string name, so the name must match the method exactly.
        Utils.SerializeObject(Utils.ins);
        StartCoroutine("showadmobLoadGameply");
    }

    public void OnPlayGame()
    {
        ButnTap();
        MainScreen.SetActive(false);
        Levels_Selection.SetActive(true);
    }

    private IEnumerator showadmobLoadGameply()
    {
        // Purchase levels get an extra 0.2 s wait before the loading screen appears.
        if (Utils.ins.Current_Lvl==1 || Utils.ins.Current_Lvl==7 || Utils.ins.Current_Lvl==12)
        {
            yield return new WaitForSeconds(.2f);
        }

        LoadingScreen.SetActive(true);
        yield return new WaitForSeconds(.15f);
        // Loads the scene at build index 2; gameplay reads the level number from
        // Utils.ins.Current_Lvl.
        Application.LoadLevel(2);
    }

    public void Level_Selection_J1()
    {
        // Level 1 has no unlock check, only the truck purchase. The level is set before
        // askUserToPurchase runs, because that method chooses its text from the level.
        Utils.ins.Current_Lvl = 1;
        ButnTap();
        if (!Utils.ins.isTruckUnlocked)
        {
            askUserToPurchase();
        }
        else
        {
            StartCoroutine("showadmobLoadGameply");
        }
    }

    /// <summary>
    /// Level n (2 to 17) opens only when Total_Lvl_Unlocked &gt; n - 2. For example, level 5 needs
    /// at least 4. A locked level only plays the click sound, and Current_Lvl stays unchanged.
    /// </summary>
    public void Level_Selection_J2()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 0)
        {
            Utils.ins.Current_Lvl = 2;

            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J3()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 1)
        {
            Utils.ins.Current_Lvl = 3;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J4()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 2)
        {
            Utils.ins.Current_Lvl = 4;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J5()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 3)
        {
            Utils.ins.Current_Lvl = 5;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J6()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 4)
        {
            Utils.ins.Current_Lvl = 6;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J7()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 5)
        {
            Utils.ins.Current_Lvl = 7;

            // Level 7 needs the mounted pipe as well as the unlock count.
            if (!Utils.ins.isMountedUnlocked)
            {
                askUserToPurchase();
            }
            else
            {
                StartCoroutine("showadmobLoadGameply");
            }
        }
    }
    public void Level_Selection_J8()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 6)
        {
            Utils.ins.Current_Lvl = 8;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J9()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 7)
        {
            Utils.ins.Current_Lvl = 9;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J10()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 8)
        {
            Utils.ins.Current_Lvl = 10;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J11()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 9)
        {
            Utils.ins.Current_Lvl = 11;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J12()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 10)
        {
            Utils.ins.Current_Lvl = 12;
            // Level 12 needs the ladder as well as the unlock count.
            if (!Utils.ins.isLAdderUnlocked)
            {
                askUserToPurchase();
            }
            else
            {
                StartCoroutine("showadmobLoadGameply");
            }
        }
    }
    public void Level_Selection_J13()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 11)
        {
            Utils.ins.Current_Lvl = 13;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J14()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 12)
        {
            Utils.ins.Current_Lvl = 14;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J15()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 13)
        {
            Utils.ins.Current_Lvl = 15;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J16()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 14)
        {
            Utils.ins.Current_Lvl = 16;
            StartCoroutine("showadmobLoadGameply");
        }
    }
    public void Level_Selection_J17()
    {
        ButnTap();
        if (Utils.ins.Total_Lvl_Unlocked > 15)
        {
            Utils.ins.Current_Lvl = 17;
            StartCoroutine("showadmobLoadGameply");
        }
    }

    #region OtherButtons

    public void back_Frm_LevelSelection()
    {
        ButnTap();
        Levels_Selection.SetActive(false);
        MainScreen.SetActive(true);
    }

    /// <summary>
    /// Undoes what askUserToPurchase showed, closing the shop and its camera and going back to
    /// level selection.
    /// </summary>
    public void back_Frm_TruckShop()
    {
        ButnTap();
        Levels_Selection.SetActive(true);
        TruckPanel.SetActive(false);
        camerass.SetActive(false);
    }

    public void MoreGames()
    {
        ButnTap();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ZenlaLio");
    }

    public void PP()
    {
        ButnTap();
        Application.OpenURL("https://lagflygames.example/privacy-policy/");
    }

    public void Rate_US()
    {
        ButnTap();

        Application.OpenURL("market://details?id=com.example.american.firefighter.free.apps");
    }

    public void askQuit()
    {
        ButnTap();
        MainScreen.SetActive(false);
        QuitGameScr.SetActive(true);
    }

    public void QuitGame()
    {
        ButnTap();
        // Both counters are reset and saved before the app quits.
        Utils.ins.totalGame_SpeedCounter = 0;
        Utils.ins.totalGameCount = 0;
        Utils.SerializeObject(Utils.ins);
        Application.Quit();
    }

    public void QuitGameNo()
    {
        ButnTap();
        MainScreen.SetActive(true);
        QuitGameScr.SetActive(false);
        // Clears the flag so that escape can open the quit screen again.
        escaped = false;
    }

    #endregion OtherButtons
}
