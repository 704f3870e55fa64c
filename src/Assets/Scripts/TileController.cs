using UnityEngine;

public class TileController : MonoBehaviour
{
	public GameObject GameController;
    public Vector2 position;
    public bool illuminated;
    public bool xWallUp;
    public bool xWallDown;
    public bool yWallUp;
    public bool yWallDown;

	// Use this for initialization
	void Awake ()
	{
		// Enables the light component only; illuminate later shows or hides the whole TileLight
		// object.
		transform.Find("TileLight").light.enabled = true;
		illuminated = false;

	}

	void Start()
	{
		// Make sure the particles are stopped
		ParticleSystem particles = transform.Find("particles").particleSystem;
		// Expects a child named particles with a ParticleSystem.
		particles.Stop();
	}

    // Update is called once per frame
    void Update ()
    {
	
	}


	public void illuminate(bool turnOn)
	{
		gameObject.transform.Find("TileLight").gameObject.SetActive(turnOn);
		illuminated = turnOn;
	}
}
