using UnityEngine;

public class PianolaController : MonoBehaviour {
	// Use this for initialization
	void Start () {
        this.audio.Play();
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Called once from the win screen to stop the music started in Start.
    /// </summary>
    public void StopMusic()
    {
        this.audio.Stop();
    }
}
