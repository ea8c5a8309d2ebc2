using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Monetization;

public class BicoinMultiplier : MonoBehaviour {

    public GameObject coin;
    public Player p1;

	// Use this for initialization
	void Start () {
        makeAndThrow();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Spawns one coin at the origin and credits one tap. Start also calls this once.
    /// </summary>
    public void makeAndThrow()
    {
        Object.Instantiate(coin, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
        p1.tapBitcoin();
    }

    
}
