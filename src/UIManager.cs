/*
 * Shows the coin count and both rates as text scaled to the largest fitting unit. It runs two
 * countdowns once a second: double mining, which lasts an hour, and double tap, which lasts a
 * minute. At start it builds the store cells from displayObjects. Player reads clock1Active and
 * clock2Active to double its income, GameManager saves and restores the seconds and flags, and the
 * boost buttons are passed on to the ad manager.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour {
    public Text BitcoincountLabel;
    public Text RatePerSecLabel;
    public Text TapRatePerSecLabel;

    /// <summary>
    /// Seconds left on the double-mining boost; it goes back to a full hour whenever it runs out.
    /// </summary>
    public int seconds1 = 60*60;
    public int seconds2 = 60;
    public Text clockCountDown1;
    public Text clockCountDown2;
    /// <summary>
    /// Frame time gathered toward the next one-second countdown step.
    /// </summary>
    float clockTimer = 0;

    public bool clock1Active = false;
    public bool clock2Active = false;
    public Objects[] displayObjects;
    public CellGenerator cellGeneratorDelegate;
    public Admanager adManagerDelegate;
    

    // Use this for initialization
    void Start () {
        generateCells(displayObjects);
        // One countdown step at start draws a running clock's text right away.
        clockManagerUpdate();
    }
	
	// Update is called once per frame
	void Update () {
        // The timer goes back to zero rather than subtracting one second, so any time past the
        // second is not carried to the next step.
        if (clockTimer>=1.0f)
        {
            clockTimer = 0;
            clockManagerUpdate();
        }
        clockTimer = clockTimer + Time.deltaTime;
    }
    public void updateBitcoinlabel(float bitcoins)
    {
        BitcoincountLabel.text = formatingLabelText(bitcoins);
    }
    public void updateRateLabel(float rate)
    {
        switch (clock1Active)
        {
            case true:
                {
                    this.RatePerSecLabel.text = "Mining Rate: " + formatingLabelText(rate) + " x2";
                    break;
                }
            default:
                {
                    this.RatePerSecLabel.text = "Mining Rate: " + formatingLabelText(rate) ;                    
                    break;
                }
        }
    }
    public void updateTapRate(float rate)
    {
        print("clock 2 is " + clock2Active);
        switch (clock2Active)
        {
            case true:
                {
                    this.TapRatePerSecLabel.text = "Tap Rate: "  + formatingLabelText(rate) + " x2";
                    break;
                }
            default:
                {
                    this.TapRatePerSecLabel.text = "Tap Rate: " + formatingLabelText(rate);

                    break;
                }
        }
        
    }
    void generateCells(Objects[] availableObjects)
    {
        for (int i = 0; i < availableObjects.Length; i++)
        {
            Objects current = availableObjects[i];
            print(current.objectName);
            // The owned count is looked up by the asset's name (Object.name), not by objectName.
            cellGeneratorDelegate.creatCellwith(current,cellGeneratorDelegate.player1.getAmountOwned(current.name));
        }
    }
    public void calculateMiningRate()
    {
        cellGeneratorDelegate.calculateMiningRate(displayObjects);
    }
    public void doubleTap()
    {
        adManagerDelegate.showAdd2();
    }
    public void doubleRate()
    {
        adManagerDelegate.showAdd1();
    }

    /// <summary>
    /// A running clock that is already at 0 is switched off and reset to its full length on the
    /// following step. For example, with seconds2 at 1, one step shows "0:00" and the next resets
    /// it to 60 without redrawing, so the text stays at "0:00".
    /// </summary>
    void clockManagerUpdate()
    {
        if (clock1Active)
        {
            if (seconds1 > 0)
            {
                seconds1--;
                guiClockUpdater(timerConverter(seconds1),true);
            }else
            {
                clock1Active = false;
                seconds1 = 60 * 60;
            }
            
        }
        if (clock2Active)
        {
            if (seconds2 > 0)
            {
                seconds2--;
                guiClockUpdater(timerConverter(seconds2), false);
            }
            else
            {
                clock2Active = false;
                seconds2 = 60;
            }
        }
        
    }

    void guiClockUpdater(string clockDisplay,bool isClock1)
    {
        switch (isClock1)
        {
            case true:
                {
                    this.clockCountDown1.text = clockDisplay;
                    break;
                }
            default:
                {
                    this.clockCountDown2.text = clockDisplay;
                    break;
                }
        }
    }
    /// <summary>
    /// Gives minutes and whole seconds, with seconds zero-padded. For example, 125 gives "2:05".
    /// </summary>
    string timerConverter(float seconds)
    {
        float secondsInMins = seconds / 60.0f;
        float minRest = Mathf.Floor(secondsInMins);
        float secondsFinal = seconds - 60.0f * minRest;
        float finalSeconds = Mathf.Floor(secondsFinal);
        return minRest.ToString() + ":" + finalSeconds.ToString("00");
    }
    /// <summary>
    /// Divides by powers of 1000 and picks the largest unit whose value is at least 1, shown with
    /// three decimals. For example, 2,500,000 gives "2.500MB". Values below 1000, including
    /// negative ones, use "B", so 0.0001 shows as "0.000B".
    /// </summary>
    string formatingLabelText(float number)
    {
        float formater = 1000;
      
        float kilo = number/Mathf.Pow(formater,1);
        float mega = number / Mathf.Pow(formater, 2);
        float giga = number / Mathf.Pow(formater, 3);
        float tera = number / Mathf.Pow(formater, 4);
        float peta = number / Mathf.Pow(formater, 5);
        float exa = number / Mathf.Pow(formater, 6);

        if (exa >= 1.0f)
        {
            return exa.ToString("F3") + "EB";
        }
        else if (peta>=1.0f)
        {
            return peta.ToString("F3") + "PB";
        }
        else if (tera>=1.0f)
        {
            return tera.ToString("F3") + "TB";
        }
        else if (giga>=1.0f)
        {
            return giga.ToString("F3") + "GB";
        
        }else if (mega>=1.0f)
        {
            return mega.ToString("F3") + "MB";
        }
        else if (kilo >= 1.0f)
        {
            return kilo.ToString("F3") + "KB";
        }
        else
            return number.ToString("F3") +"B";
    }

}
