/*
 * Holds the player's coins, both rates and the count owned of each item. Update credits mining
 * income in steps of 0.1 seconds, doubled while UIManager's clock1Active is set. tapBitcoin adds
 * one tap's income, doubled while clock2Active is set. The two update methods set a rate and
 * redraw its label, and getAmountOwned maps an item's display name to its counter.
 */
using UnityEngine;
public class Player : MonoBehaviour {
    public  UIManager uiManager;
    public float miningRateperSec;
    public float tapRateperSec;
    public float bitcoins;
    public bool doubleTapActive;
    public bool doubleMineActive;
    public int bugAttack;
    public int emailAttack;
    public int wifiAttack;
    public int cloudAttack;
    public int scanAntiviruisAttack;
    public int osBinaryAttack;
    public int fingerprintAttack;
    public int vpnServer;
    public int unzipPayload;
    public int sdExploitAttack;
    public int routerAttack;
    public int infectServerAttack;
    public int rmoteAttack ;
    public int blootoothAttack ;
    public int aiVirusAttack ;
    /// <summary>
    /// Frame time gathered since the last mining tick; Update drains it in steps of 0.1 seconds.
    /// </summary>
    float timeGame;
    // Use this for initialization
    void Start ()
    {

    }


    public void updateMiningRate(float rate)
    {
        // The label is drawn from the argument, so it shows the new rate even though the field is
        // set afterwards.
        uiManager.updateRateLabel(rate);
        this.miningRateperSec = rate;
    }
    public void updateTapRate(float rate)
    {
        uiManager.updateTapRate(rate);
        this.tapRateperSec = rate;
    }
    
	
	// Update is called once per frame
	void Update () {
        timeGame = timeGame + Time.deltaTime;
        // Credits mining ten times a second, so each tick adds a tenth of the per-second rate.
        // Time over 0.1 carries over to the next tick, so long frames earn as much.
        while (timeGame>= 0.1f)
        {
            // The boost flag is read from the UIManager on each tick. For example, a rate of 5 and
            // a 0.35 second frame give three ticks of 0.5, which add 1.5, and 0.05 seconds carries
            // over.
            doubleMineActive = uiManager.clock1Active;
            switch (doubleMineActive)
            {
                case true:
                    {
                        this.bitcoins = (this.bitcoins) + (2.0f * miningRateperSec / 10.0f);
                        break;
                    }
                default:
                    {
                        this.bitcoins = (this.bitcoins) + (miningRateperSec / 10.0f);
                        break;
                    }
            }
            timeGame = timeGame - 0.1f;
            uiManager.updateBitcoinlabel(bitcoins);
        }

    }
    /// <summary>
    /// The coin label is not redrawn here; it shows the new total at the next mining tick in
    /// Update.
    /// </summary>
    public void tapBitcoin()
    {
        doubleTapActive = uiManager.clock2Active;
        switch (doubleTapActive)
        {
            case true:
                {
                    this.bitcoins = this.bitcoins + 2.0f*tapRateperSec;
                    break;
                }
            default:
                {
                    this.bitcoins = this.bitcoins + tapRateperSec;
                    break;
                }
        }
    }
    /// <summary>
    /// Matches the exact display strings, including case. Any other name gives 0, the same as
    /// owning none.
    /// </summary>
    public int getAmountOwned(string objectName)
    {
        switch (objectName)
        {
            case "AI Virus":
                return this.aiVirusAttack;
            case "Bluetooth Attack":
                return this.blootoothAttack;
            case "Bug Attack":
                return this.bugAttack;
            case "Cloud Exploit":
                return this.cloudAttack;
            case "Email":

                return this.emailAttack;
            case "Fingerprint":
                return this.fingerprintAttack;
            case "Infect Server":
                return this.infectServerAttack;
            case "OS Binary":
                return this.osBinaryAttack;
            case "Remote SSH":
                return this.rmoteAttack;
            case "Router Attack":
                return this.routerAttack;
            case "Scan Antivirus":
                return this.scanAntiviruisAttack;
            case "SD Exploit":
                return this.sdExploitAttack;
            case "Unzip Payload":
                return this.unzipPayload;
            case "VPN Server":
                return this.vpnServer;
            case "WIFI Attack":
                return this.wifiAttack;
            default:
                return 0;
        }
    }
}
