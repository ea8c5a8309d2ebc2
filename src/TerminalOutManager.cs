using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a fake hashing line in the terminal. Each completed 10-character hash adds one more
/// playerRate in coins, on top of Player's own mining.
/// </summary>
public class TerminalOutManager : MonoBehaviour {
    public Text terminalOuput;
    float redrawTimer = 0.0f;
    float hashTimer = 0.0f;
    string terminalHistory;
    string hash;
    float percentage;
    public Player player2;
    float playerRate;
    // Use this for initialization
    void Start () {
        playerRate = player2.miningRateperSec;
        this.terminalOuput.text = "welcome sir\nCurrent Bitcoins: "  + player2.bitcoins;
        this.terminalOuput.text = terminalOuput.text + "\nCurrent rate: " + playerRate  + "\n";
        terminalHistory = terminalOuput.text;
    }
	
	// Update is called once per frame
	void Update () {
        if (redrawTimer >= 0.1f)
        {
            redrawTimer = 0.0f;
            percentage = percentage + 1.0f;
            // Redraws every 0.1 seconds with a fresh random trailing character, and the percentage
            // climbs by one each time.
            terminalOuput.text = terminalHistory + hash+randomChar()+" "+percentage+"%";
            // Adds one character to the hash about once a second, so a hash completes in roughly
            // ten seconds.
            if (hashTimer>=1
                )
            {
                hashTimer = 0.0f;
                hash = hash + randomChar();
                if (hash.Length == 10)
                {
                    playerRate = player2.miningRateperSec;
                    terminalHistory = terminalHistory + hash+" 100% "+"++ " + playerRate + " b \n";
                    hash = "";
                    percentage = 0;
                    player2.bitcoins = player2.bitcoins +playerRate;
                }
            }
            
            
        }
        redrawTimer = redrawTimer + Time.deltaTime;

        hashTimer = hashTimer + Time.deltaTime;
    }
    public char randomChar()
    {
        // Returns a letter when Random.Range gives 0 to 5, six times in ten, and a digit
        // otherwise. The integer upper bound of Random.Range is exclusive, so it is one past 'z'
        // and '9'.
        if (Random.Range(0,10)<=5)
        {
            return (char)Random.Range(97, 123);
        }
        else
            return (char)Random.Range(48, 58);
    }
}
