/*
 * Saves the player's progress as JSON in PlayerPrefs under the key "save" and restores it at
 * start, and switches between the main and store menus. Start loads once; the A key, pausing and
 * quitting each write a fresh save. A load copies the saved counters into MainPlayer, then credits
 * coins for the real time that passed since the save, doubled while the double-mining countdown on
 * uiManager1 was running. It also resumes or resets both boost countdowns. MainPlayer and
 * uiManager1 hold all the state that is saved and restored.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Menu roots that goToStore and goToMain swap, so after either call exactly one of them is
    /// active.
    /// </summary>
    public GameObject mainMenue;
    public GameObject storeMenue;
    public Player MainPlayer;
    /// <summary>
    /// Holds the two boost countdowns (seconds1 with clock1Active, seconds2 with clock2Active) that
    /// are saved here and adjusted on load.
    /// </summary>
    public UIManager uiManager1;

    void Start()
    {
        // Restores the saved progress, or sets the starting values when no save exists, once when
        // this object starts.
        loadGame();
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing A writes the same save that pausing and quitting write.
        if (Input.GetKeyDown(KeyCode.A))
        {

            saveGamee();
        }
    }
    public void goToStore()
    {

        mainMenue.SetActive(false);
        storeMenue.SetActive(true);
    }
    public void goToMain()
    {
        mainMenue.SetActive(true);
        storeMenue.SetActive(false);
    }

    void OnApplicationQuit()
    {
        // The save that follows stamps the current time, which the next load uses to credit the
        // time away.
        print("time " + System.DateTime.Now);
        saveGamee();
    }
    public void saveGamee()
    {
        // Copies every item counter, both rates, the coins, the save time and both boost
        // countdowns into one SavableObject. It then stores that object as JSON under a single
        // key, so each save replaces the previous one.
        print("saving game");
        // The time is stored as invariant culture text and parsed back on load with the same
        // culture, so a change of device culture between save and load does not break the parse.
        string date = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
        print(System.DateTime.Now);
        SavableObject toBeSaved = new SavableObject();
        {
            toBeSaved.minePerSecSave = MainPlayer.miningRateperSec;
            toBeSaved.tapRateSave = MainPlayer.tapRateperSec;
            toBeSaved.bitcoinSave = MainPlayer.bitcoins;
            toBeSaved.bugAttackSave = MainPlayer.bugAttack;
            toBeSaved.emailAttackSave = MainPlayer.emailAttack;
            toBeSaved.wifiAttackSave = MainPlayer.wifiAttack;
            toBeSaved.cloudAttackSave = MainPlayer.cloudAttack;
            toBeSaved.scanAntiviruisAttackSave = MainPlayer.scanAntiviruisAttack;
            toBeSaved.osBinaryAttackSave = MainPlayer.osBinaryAttack;
            toBeSaved.fingerprintAttackSave = MainPlayer.fingerprintAttack;
            toBeSaved.vpnServerSave = MainPlayer.vpnServer;
            toBeSaved.unzipPayloadSave = MainPlayer.unzipPayload;
            toBeSaved.sdExploitAttackSave = MainPlayer.sdExploitAttack;
            toBeSaved.routerAttackSave = MainPlayer.routerAttack;
            toBeSaved.rmoteAttackSave = MainPlayer.rmoteAttack;
            toBeSaved.infectServerAttackSave = MainPlayer.infectServerAttack;
            toBeSaved.blootoothAttackSave = MainPlayer.blootoothAttack;
            toBeSaved.aiVirusAttackSave = MainPlayer.aiVirusAttack;
            toBeSaved.timeOfSave = date;
            toBeSaved.seconds1Left = uiManager1.seconds1;
            toBeSaved.seconds2Left = uiManager1.seconds2;
            toBeSaved.clock1ative = uiManager1.clock1Active;
            toBeSaved.clock2active = uiManager1.clock2Active;
        }
        ;

        // JsonUtility writes SavableObject's public fields by name, and valueAsigner reads them
        // back by those names.
        string contentToSave = JsonUtility.ToJson(toBeSaved);
        print(contentToSave);
        PlayerPrefs.SetString("save", contentToSave);
    }
    public void loadGame()
    {
        print("checking if there is a saved game");
        if (PlayerPrefs.HasKey("save") == true)
        {
            print("there is a savedgame");
            string jsonContent = PlayerPrefs.GetString("save");
            // The load moment is the end of the time away that valueAsigner uses to credit offline
            // earnings.
            System.DateTime loadTime = System.DateTime.Now;
            SavableObject loadedSave = JsonUtility.FromJson<SavableObject>(jsonContent);
            valueAsigner(loadedSave, loadTime);


        }
        else
        {
            print("no saved game found");
            // A new game starts with one Bug Attack, every other item at zero, no coins and a tap
            // rate of 0.0001.
            this.MainPlayer.bugAttack = 1;
            this.MainPlayer.emailAttack = 0;
            this.MainPlayer.wifiAttack = 0;
            this.MainPlayer.cloudAttack = 0;
            this.MainPlayer.scanAntiviruisAttack = 0;
            this.MainPlayer.osBinaryAttack = 0;
            this.MainPlayer.fingerprintAttack = 0;
            this.MainPlayer.vpnServer = 0;
            this.MainPlayer.unzipPayload = 0;
            this.MainPlayer.sdExploitAttack = 0;
            this.MainPlayer.routerAttack = 0;
            this.MainPlayer.infectServerAttack = 0;
            this.MainPlayer.rmoteAttack = 0;
            this.MainPlayer.blootoothAttack = 0;
            this.MainPlayer.aiVirusAttack = 0;
            this.MainPlayer.tapRateperSec = 0.0001f;
            this.MainPlayer.bitcoins = 0;

            // This branch refreshes the labels through the Player's own UIManager reference.
            // miningRateperSec keeps the value it already had, because this branch does not set
            // it.
            MainPlayer.uiManager.updateTapRate(MainPlayer.tapRateperSec);
            MainPlayer.uiManager.updateRateLabel(MainPlayer.miningRateperSec);
            MainPlayer.uiManager.updateBitcoinlabel(0);
            MainPlayer.uiManager.calculateMiningRate();


        }

    }
    /// <summary>
    /// Copies the saved counters and rates into MainPlayer, then measures the time between the save
    /// and loadTime. It credits coins for that time according to whether double mining was running
    /// and when it ran out. Last, it re-applies both rates through Player so the labels show the
    /// restored boost state.
    /// </summary>
    public void valueAsigner(SavableObject loadO, System.DateTime loadTime)
    {

        this.MainPlayer.tapRateperSec = loadO.tapRateSave;
        this.MainPlayer.miningRateperSec = loadO.minePerSecSave;
        this.MainPlayer.bitcoins = loadO.bitcoinSave;
        this.MainPlayer.bugAttack = loadO.bugAttackSave;
        this.MainPlayer.emailAttack = loadO.emailAttackSave;
        this.MainPlayer.wifiAttack = loadO.wifiAttackSave;
        this.MainPlayer.cloudAttack = loadO.cloudAttackSave;
        this.MainPlayer.scanAntiviruisAttack = loadO.scanAntiviruisAttackSave;
        this.MainPlayer.osBinaryAttack = loadO.osBinaryAttackSave;
        this.MainPlayer.fingerprintAttack = loadO.fingerprintAttackSave;
        this.MainPlayer.vpnServer = loadO.vpnServerSave;
        this.MainPlayer.unzipPayload = loadO.unzipPayloadSave;
        this.MainPlayer.sdExploitAttack = loadO.sdExploitAttackSave;
        this.MainPlayer.routerAttack = loadO.routerAttackSave;
        this.MainPlayer.infectServerAttack = loadO.infectServerAttackSave;
        this.MainPlayer.rmoteAttack = loadO.rmoteAttackSave;
        this.MainPlayer.blootoothAttack = loadO.blootoothAttackSave;
        this.MainPlayer.aiVirusAttack = loadO.aiVirusAttackSave;
        System.TimeSpan timeDifference = loadTime.Subtract(System.Convert.ToDateTime(loadO.timeOfSave, System.Globalization.CultureInfo.InvariantCulture));
        print("delta seconds " + timeDifference.TotalSeconds);
        double deltaSeconds = timeDifference.TotalSeconds;
        // This is read after the copy above, so it is the saved mining rate.
        float miningRate = MainPlayer.miningRateperSec;
        print("bitcoins now after load " + MainPlayer.bitcoins);
        // The boost time left after the time away, counted in whole seconds because the cast drops
        // the fraction. For example, 500 seconds left and 320.7 seconds away leave 180.
        int secondWithDoubleMiningLeft = loadO.seconds1Left - (int)timeDifference.TotalSeconds;
        int secondWithDoubleTapLeft = loadO.seconds2Left - (int)timeDifference.TotalSeconds;

        // The double-mining timer ran out while away.
        if (secondWithDoubleMiningLeft <= 0 && loadO.clock1ative)
        {
            // Resets the countdown to a full hour so it is ready for the next boost.
            uiManager1.seconds1 = 3600;
            uiManager1.clock1Active = false;
            // Adds the time past expiry at the normal rate. secondWithDoubleMiningLeft is zero or
            // negative here, so it is the negative of that time.
            MainPlayer.bitcoins = MainPlayer.bitcoins - secondWithDoubleMiningLeft * MainPlayer.miningRateperSec;
            // Adds the seconds that were still left at the double rate. For example, 100 left, 300
            // away and a rate of 2 give 200*2 + 100*2*2 = 800.
            MainPlayer.bitcoins += loadO.seconds1Left * 2 * MainPlayer.miningRateperSec;

        }
        // The tap countdown is reset to its full 60 seconds whenever its time ran out, whether or
        // not it was running. The tap boost earns nothing while away.
        if (secondWithDoubleTapLeft <= 0)
        {
            uiManager1.seconds2 = 60;
            uiManager1.clock2Active = false;

        }
        // The boost outlasted the time away, so all of that time counts double and the countdown
        // resumes from what is left. For example, 300 seconds away at a rate of 2 adds 300*2*2 =
        // 1200.
        if (secondWithDoubleMiningLeft > 0 && loadO.clock1ative)
        {
            uiManager1.seconds1 = secondWithDoubleMiningLeft;
            uiManager1.clock1Active = true;
            MainPlayer.bitcoins += ((float)timeDifference.TotalSeconds) * 2.0f * MainPlayer.miningRateperSec;

        }
        // No boost ran at the save, so the whole time away is credited at the normal rate.
        if (!loadO.clock1ative)
        {
            MainPlayer.bitcoins += (float)deltaSeconds * miningRate;
        }
        // The tap countdown resumes only if it was running at the save and time is still left on
        // it.
        if (secondWithDoubleTapLeft > 0 && loadO.clock2active)
        {
            uiManager1.seconds2 = secondWithDoubleTapLeft;
            uiManager1.clock2Active = true;
        }

        // Re-applied through Player so the rate labels are redrawn with the clock flags set just
        // above, adding "x2" where a boost is active.
        MainPlayer.updateMiningRate(MainPlayer.miningRateperSec);
        MainPlayer.updateTapRate(MainPlayer.tapRateperSec);


    }
    /// <summary>
    /// A flat record of one save. Each field mirrors a Player field or a UIManager countdown, and
    /// timeOfSave holds the save time as invariant-culture text. seconds1Left and clock1ative
    /// describe double mining; seconds2Left and clock2active describe double tap.
    /// </summary>
    public class SavableObject
    {
        public float minePerSecSave;
        public float tapRateSave;
        public float bitcoinSave;
        public int bugAttackSave;
        public int emailAttackSave;
        public int wifiAttackSave;
        public int cloudAttackSave;
        public int scanAntiviruisAttackSave;
        public int osBinaryAttackSave;
        public int fingerprintAttackSave;
        public int vpnServerSave;
        public int unzipPayloadSave;
        public int sdExploitAttackSave;
        public int routerAttackSave;
        public int infectServerAttackSave;
        public int rmoteAttackSave;
        public int blootoothAttackSave;
        public int aiVirusAttackSave;
        public string timeOfSave;
        public int seconds1Left;
        public int seconds2Left;
        public bool clock1ative;
        public bool clock2active;

    }
    void OnApplicationPause(bool pause)
    {
        // Saves only when the app is paused, not when it resumes.
        if (pause == true)
        {

            print("is paused");
            saveGamee();
        }

    }
}
