/*
 * Builds shop rows for purchasable items and totals the player's passive income and tap income.
 * creatCellwith writes an item's name, price, rates, icon and an affordability color onto the
 * CellManager of the prefab. It then instantiates a copy under this object, so each new row starts
 * from the values just written. calculateMiningRate multiplies each item's rates by the player's
 * owned count, looked up by the item's name, and pushes both totals to the Player. Labels go
 * through formatingLabelText, which scales a number by powers of 1000 and appends a byte-style
 * unit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CellGenerator : MonoBehaviour
{

    public Player player1;
    public GameObject cellPrefab;
    /// <summary>
    /// This is the component on the prefab itself, not on a spawned row, and it is cached only in
    /// Start, so creatCellwith must run after Start.
    /// </summary>
    CellManager cellProperties;

    // Use this for initialization
    void Start()
    {
        cellProperties = cellPrefab.GetComponent<CellManager>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void creatCellwith(Objects item, int amountOwned)
    {
        cellProperties.objectContainer = item;
        cellProperties.objectNameLabel.text = item.objectName;
        // The price shown is for the count passed in. CellManager.Start later rewrites it from the
        // player's actual count.
        cellProperties.objectPriceLabel.text = formatingLabelText(item.getCostAt(amountOwned));
        // This is always "0" at creation; the spawned row's CellManager.Start replaces it with the
        // owned count.
        cellProperties.objectAmountLabel.text = "0";
        cellProperties.objectImage.sprite = item.objectIcon;

        

        cellProperties.objectRateLabel.text = formatingLabelText(item.aRate) + "/Sec";
        cellProperties.objectTapRateLabel.text = formatingLabelText(item.aTapRate) + "/Tap";

        // The color is chosen once here; each row then rechecks it about once a second in
        // CellManager.Update.
        if (player1.bitcoins >= item.getCostAt(amountOwned))
        {
            cellProperties.buttonbackground.color = cellProperties.activeButtonColor;
        }
        else
        {
            cellProperties.buttonbackground.color = cellProperties.disableButtonColor;
        }

        // The copy is parented to this transform and carries every value written to the prefab
        // above.
        Object.Instantiate(cellPrefab, transform);

    }

    /// <summary>
    /// The mining total adds owned count times aRate and the tap total owned count times aTapRate.
    /// For example, 3 Email at aRate 2 plus 1 VPN Server at aRate 10 gives a mining rate of 16.
    /// Names must match exactly, and an unknown name adds nothing.
    /// </summary>
    public void calculateMiningRate(Objects[] items)
    {

        // An empty array leaves both totals at zero, and those zeros are still pushed to the
        // player.
        float totalMiningRate = 0;
        float totalTappingRate = 0;

        foreach (Objects item in items)
        {
            string obName = item.objectName;
            float itemRate = item.aRate;

            // Each name has its own if rather than an else chain; the names differ, so an item
            // matches at most one branch. An item listed twice in the array is counted twice.
            if (obName == "AI Virus")
            {
                totalMiningRate = player1.aiVirusAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.aiVirusAttack * item.aTapRate + totalTappingRate;
                // Only the AI Virus branch logs its running totals.
                print(totalMiningRate);
                print("tap rate " + totalTappingRate);
            }
            if (obName == "Bluetooth Attack")
            {
                totalMiningRate = player1.blootoothAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.blootoothAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Bug Attack")
            {
                totalMiningRate = player1.bugAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.bugAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Cloud Exploit")
            {
                totalMiningRate = player1.cloudAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.cloudAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Email")
            {
                totalMiningRate = player1.emailAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.emailAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Fingerprint")
            {
                totalMiningRate = player1.fingerprintAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.fingerprintAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Infect Server")
            {
                totalMiningRate = player1.infectServerAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.infectServerAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "OS Binary")
            {
                totalMiningRate = player1.osBinaryAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.osBinaryAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Remote SSH")
            {
                totalMiningRate = player1.rmoteAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.rmoteAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Router Attack")
            {
                totalMiningRate = player1.routerAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.routerAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Scan Antivirus")
            {
                totalMiningRate = player1.scanAntiviruisAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.scanAntiviruisAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "SD Exploit")
            {
                totalMiningRate = player1.sdExploitAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.sdExploitAttack * item.aTapRate + totalTappingRate;
            }
            if (obName == "Unzip Payload")
            {
                totalMiningRate = player1.unzipPayload * itemRate + totalMiningRate;
                totalTappingRate = player1.unzipPayload * item.aTapRate + totalTappingRate;
            }
            if (obName == "VPN Server")
            {
                totalMiningRate = player1.vpnServer * itemRate + totalMiningRate;
                totalTappingRate = player1.vpnServer * item.aTapRate + totalTappingRate;
            }
            if (obName == "WIFI Attack")
            {
                totalMiningRate = player1.wifiAttack * itemRate + totalMiningRate;
                totalTappingRate = player1.wifiAttack * item.aTapRate + totalTappingRate;
            }

        }
        // The tap rate is sent before the mining rate. Both are full recomputed totals, not
        // increments.
        player1.updateTapRate(totalTappingRate);
        player1.updateMiningRate(totalMiningRate);

    }


    //**************************************************************************************************************

    string formatingLabelText(float number)
    {

        // For example, 2,500,000 gives kilo 2500 and mega 2.5, so the result is "2.500MB".
        float factor = 1000;


        float kilo = (number) / Mathf.Pow(factor, 1);
        float mega = (number) / Mathf.Pow(factor, 2);
        float giga = (number) / Mathf.Pow(factor, 3);
        float tera = (number) / Mathf.Pow(factor, 4);
        float peta = (number) / Mathf.Pow(factor, 5);
        float exa = (number) / Mathf.Pow(factor, 6);


        // The largest unit is tested first, so the first quotient that reaches 1 picks the unit.
        if (exa >= 1f)
        {
            return exa.ToString("F3") + "EB";
        }
        else if (peta >= 1f)
        {
            return peta.ToString("F3") + "PB";
        }
        else if (tera >= 1f)
        {
            return tera.ToString("F3") + "TB";
        }
        else if (giga >= 1f)
        {
            return giga.ToString("F3") + "GB";
        }
        else if (mega >= 1f)
        {

            return mega.ToString("F3") + "MB";
        }
        else if (kilo >= 1f)
        {

            return kilo.ToString("F3") + "KB";
        }
        else
        {

            // Values below 1000, including negative ones, land here, so 999 becomes "999.000B".
            // The F3 format uses the current culture's decimal separator.
            return number.ToString("F3") + "B";
        }
    }

    //**************************************************************************************************************

}
