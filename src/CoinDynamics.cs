/*
 * Launches a coin upward at a random angle and destroys it once it falls below a marker transform.
 * Start moves the coin to the origin, gives it a velocity of magnitude 7, and turns on physics
 * only for instantiated copies, whose names contain "Clone". The scene template therefore stays
 * still.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinDynamics : MonoBehaviour {

    public Rigidbody2D CoinPhysics;
    public Transform coinPos;
    public Transform outofFramePos;
    // Use this for initialization
    void Start () {

        coinPos.position = new Vector2(0,0);
        CoinPhysics.velocity = velocityRandomizer();

        if (name.Contains("Clone"))
        {
            CoinPhysics.simulated = true;
        }
        else
        {
            CoinPhysics.simulated = false;
        }

    }

    Vector2 velocityRandomizer()
    {

        float speed = 7f;
        float coinFlip = Random.Range(0f,1f);
        // phi lies between π/4 and π/2, so the launch is 45° to 90° above horizontal. With phi =
        // π/3 the velocity is (3.5, 6.06), or (−3.5, 6.06) when coinFlip is below 0.5.
        float phi = Random.Range(Mathf.PI*(1/4f), Mathf.PI * (1/2f));

        if (coinFlip >= (0.5f))
        {

            return new Vector2(speed * Mathf.Cos(phi), speed * Mathf.Sin(phi));

        }
        return new Vector2(-speed * Mathf.Cos(phi), speed * Mathf.Sin(phi));

    }

	
	// Update is called once per frame
	void Update () {

       
        if (coinPos.position.y <= outofFramePos.position.y)
        {
              Destroy(gameObject);
        }


	}
}
