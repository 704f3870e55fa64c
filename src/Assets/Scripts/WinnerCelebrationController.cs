using UnityEngine;

public class WinnerCelebrationController : MonoBehaviour {
    private bool showCelebration = false;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Celebrate only sets a flag, so several calls in one frame play the sound once.
		if (showCelebration) 
        {
			audio.Play();
			showCelebration = false;
		}
	}

    public void Celebrate()
    {
        Debug.Log("TADAAAA!");
        showCelebration = true;
    }
}
