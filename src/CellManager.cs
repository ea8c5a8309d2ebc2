/*
 * Drives one shop row. It reads the owned count for its item from Player by name, shows that count
 * and the next price, rechecks affordability about once a second, and handles purchases. It finds
 * a CellGenerator among its parents in Start to reach the Player, so it must sit under one.
 * objectSelector and objectSelectorAddOne map the item's name to a single Player counter.
 * buyButton deducts the cost, increments that counter, refreshes the labels and asks the UI
 * manager to recompute rates.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellManager : MonoBehaviour {

    public Image objectImage;
    public Text objectNameLabel;
    public Text objectAmountLabel;
    public Text objectRateLabel;
    public Text objectTapRateLabel;
    public Text objectPriceLabel;

    public Color activeButtonColor;
    public Color disableButtonColor;

    public Image buttonbackground;

   /// <summary>
   /// CellGenerator assigns this on the prefab before instantiating, so each row starts with its
   /// item already set.
   /// </summary>
   public Objects objectContainer;
    CellGenerator cellGenerator;
    Player player1;
    /// <summary>
    /// Seconds gathered since the last affordability check; Update resets it to 0 after each check.
    /// </summary>
    float checkAfordabilityTime = 0;

    // Use this for initialization
    void Start()
    {

        cellGenerator = GetComponentInParent<CellGenerator>();
        player1 = cellGenerator.player1;
        string objectName = objectContainer.objectName;
        // Replaces the "0" amount and the creation-time price with the player's current count for
        // this item. The name strings must match those in objectSelector, objectSelectorAddOne and
        // CellGenerator.calculateMiningRate.
        switch (objectName)
        {

            case "AI Virus":
                objectAmountLabel.text = player1.aiVirusAttack.ToString();
                updateCost(objectContainer, player1.aiVirusAttack);
                 break;
            case "Bluetooth Attack":
                objectAmountLabel.text = player1.blootoothAttack.ToString();
                updateCost(objectContainer, player1.blootoothAttack);
                break;
            case "Bug Attack":
                objectAmountLabel.text = player1.bugAttack.ToString();
                updateCost(objectContainer, player1.bugAttack);
                break;
            case "Cloud Exploit":
                objectAmountLabel.text = player1.cloudAttack.ToString();
                updateCost(objectContainer, player1.cloudAttack);
                break;
            case "Email":
                objectAmountLabel.text = player1.emailAttack.ToString();
                updateCost(objectContainer, player1.emailAttack);
                break;
            case "Fingerprint":
                objectAmountLabel.text = player1.fingerprintAttack.ToString();
                updateCost(objectContainer, player1.fingerprintAttack);
                break;
            case "Infect Server":
                objectAmountLabel.text = player1.infectServerAttack.ToString();
                updateCost(objectContainer, player1.infectServerAttack);
                break;
            case "OS Binary":
                objectAmountLabel.text = player1.osBinaryAttack.ToString();
                updateCost(objectContainer, player1.osBinaryAttack);
                break;
            case "Remote SSH":
                objectAmountLabel.text = player1.rmoteAttack.ToString();
                updateCost(objectContainer, player1.rmoteAttack);
                break;
            case "Router Attack":
                objectAmountLabel.text = player1.routerAttack.ToString();
                updateCost(objectContainer, player1.routerAttack);
                break;
            case "Scan Antivirus":
                objectAmountLabel.text = player1.scanAntiviruisAttack.ToString();
                updateCost(objectContainer, player1.scanAntiviruisAttack);
                break;
            case "SD Exploit":
                objectAmountLabel.text = player1.sdExploitAttack.ToString();
                updateCost(objectContainer, player1.sdExploitAttack);
                break;
            case "Unzip Payload":
                objectAmountLabel.text = player1.unzipPayload.ToString();
                updateCost(objectContainer, player1.unzipPayload);
                break;
            case "VPN Server":
                objectAmountLabel.text = player1.vpnServer.ToString();
                updateCost(objectContainer, player1.vpnServer);
                break;
            case "WIFI Attack":
                objectAmountLabel.text = player1.wifiAttack.ToString();
                updateCost(objectContainer, player1.wifiAttack);
                break;
            // An unknown name keeps the "0" amount and the price written at creation.
            default:
                
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // At 60 fps, about 60 frames add up to one second before the check runs. The overshoot is
        // dropped at reset, so each interval is slightly longer than one second.
        if (checkAfordabilityTime >= 1f)
        {

            // The cost uses the current owned count, so it tracks purchases made since the last
            // check.
            buttonbackground.color = afordableChecker(player1.bitcoins, objectContainer.getCostAt(objectSelector(objectContainer)));
            checkAfordabilityTime = 0;
        }
        else
        {
            checkAfordabilityTime = checkAfordabilityTime + Time.deltaTime;
        }

    }


    //****************************************************************************************************************************************************    

    public int objectSelector(Objects objCont)
    {


        switch (objCont.objectName)
        {

            case "AI Virus":
                return player1.aiVirusAttack;

            case "Bluetooth Attack":
                return player1.blootoothAttack;

            case "Bug Attack":
                return player1.bugAttack;

            case "Cloud Exploit":
                return player1.cloudAttack;

            case "Email":
                return player1.emailAttack;

            case "Fingerprint":
                return player1.fingerprintAttack;

            case "Infect Server":
                return player1.infectServerAttack;

            case "OS Binary":
                return player1.osBinaryAttack;

            case "Remote SSH":
                return player1.rmoteAttack;

            case "Router Attack":
                return player1.routerAttack;

            case "Scan Antivirus":
                return player1.scanAntiviruisAttack;

            case "SD Exploit":
                return player1.sdExploitAttack;

            case "Unzip Payload":
                return player1.unzipPayload;

            case "VPN Server":
                return player1.vpnServer;

            case "WIFI Attack":
                return player1.wifiAttack;

            // Unknown names count as none owned, so their price is always getCostAt(0).
            default:
                return 0;


        }

    }

    //****************************************************************************************************************************************************    

    public void objectSelectorAddOne(Objects objCont)
    {


        switch (objCont.objectName)
        {

            case "AI Virus":
                player1.aiVirusAttack++;
                break;

            case "Bluetooth Attack":
                player1.blootoothAttack++;
                break;

            case "Bug Attack":
                player1.bugAttack++;
                break;

            case "Cloud Exploit":
                player1.cloudAttack++;
                break;

            case "Email":
                player1.emailAttack++;
                break;

            case "Fingerprint":
                player1.fingerprintAttack++;
                break;

            case "Infect Server":
                player1.infectServerAttack++;
                break;

            case "OS Binary":
                player1.osBinaryAttack++;
                break;

            case "Remote SSH":
                player1.rmoteAttack++;
                break;

            case "Router Attack":
                player1.routerAttack++;
                break;

            case "Scan Antivirus":
                player1.scanAntiviruisAttack++;
                break;

            case "SD Exploit":
                player1.sdExploitAttack++;
                break;

            case "Unzip Payload":
                player1.unzipPayload++;
                break;

            case "VPN Server":
                player1.vpnServer++;
                break;

            case "WIFI Attack":
                player1.wifiAttack++;
                break;

            // Unknown names change no counter.
            default:
                break;


        }
    }

    public void buyButton()
    {
        // The count before purchase sets the price. Owning 2 charges getCostAt(2); afterwards the
        // label shows 3 and the price label shows getCostAt(3).
        int amountOwned = objectSelector(objectContainer);
        float cost = objectContainer.getCostAt(amountOwned);
        bool afordable = player1.bitcoins >= cost;
        if (afordable)
        {

            if (afordable == true)
            {
                // The coins are deducted before the counter is incremented, so the next cost read
                // already sees the new count.
                player1.bitcoins = player1.bitcoins - cost;
                objectSelectorAddOne(objectContainer);
                objectAmountLabel.text = objectSelector(objectContainer).ToString();
                updateCost(objectContainer, objectSelector(objectContainer));
                // The button turns active right after a purchase even if the remaining coins fall
                // short of the next price; Update corrects it within about a second.
                buttonbackground.color = activeButtonColor;
            }
        }
        else
        {
            buttonbackground.color = disableButtonColor;
        }
        // This runs whether or not a purchase happened, so rates are recomputed on every press.
        player1.uiManager.calculateMiningRate();
    }

    //****************************************************************************************************************************************************    

    public Color afordableChecker(float bitcoins, float cost)
    {

        // Equality counts as affordable: 100 coins against a cost of 100 gives the active color.
        bool afordable = bitcoins >= cost;
        if (afordable)
        {

            if (afordable == true)
            {

                return activeButtonColor;
            }
        }
        else
        {

            return disableButtonColor;
        }

        return disableButtonColor;
    }

    //****************************************************************************************************************************************************    


    public void updateCost(Objects item, int amountOwned)
    {
        // The price is formatted with the same powers-of-1000 units as the other labels.
        objectPriceLabel.text = formatingLabelText(item.getCostAt(amountOwned));
    }

    //****************************************************************************************************************************************************    


    string formatingLabelText(float number)
    {

        // Uses the same scaling as CellGenerator's copy, so a change to the units must be made in
        // both. For example, 1,234 becomes "1.234KB".
        float factor = 1000;


        float kilo = (number) / Mathf.Pow(factor, 1);
        float mega = (number) / Mathf.Pow(factor, 2);
        float giga = (number) / Mathf.Pow(factor, 3);
        float tera = (number) / Mathf.Pow(factor, 4);
        float peta = (number) / Mathf.Pow(factor, 5);
        float exa = (number) / Mathf.Pow(factor, 6);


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

            return number.ToString("F3") + "B";
        }
    }

    //****************************************************************************************************************************************************    

}
