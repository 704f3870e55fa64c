/*
 * Moves the camera between five fixed viewpoints around the board and slowly rolls it while the
 * main menu is up. Start fills matching position and rotation tables and places the camera at
 * entry 0. ChangeCameraPosition tweens to the current entry over one second and then advances the
 * index; the C key calls it once onMainMenu is false.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private int currentCameraPosition;
	private Vector3[] cameraPosition = new Vector3[5];
	private Quaternion[] cameraRotation = new Quaternion[5];

	public bool onMainMenu = true;

    // Use this for initialization
	private void Start () 
	{
		cameraPosition [0] = new Vector3 (0, 13, -30);
		cameraRotation [0] = Quaternion.Euler (new Vector3 (30, 0, 0));
		cameraPosition [1] = new Vector3 (30, 13, 0);
		cameraRotation [1] = Quaternion.Euler (new Vector3 (30, 270, 0));
		cameraPosition [2] = new Vector3 (0, 13, 30);
		cameraRotation [2] = Quaternion.Euler (new Vector3 (30, 180, 0));
		cameraPosition [3] = new Vector3 (-30, 13, 0);
		cameraRotation [3] = Quaternion.Euler (new Vector3 (30, 90, 0));
		cameraPosition [4] = new Vector3 (0, 45, 0);
		cameraRotation [4] = Quaternion.Euler (new Vector3 (90, 0, 0));

		transform.position = cameraPosition [0];
		transform.rotation = cameraRotation [0];
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if (Input.GetKeyUp (KeyCode.C) && !onMainMenu)
		{
			ChangeCameraPosition();
		}

		if (onMainMenu) {
			transform.Rotate (Vector3.forward*Time.deltaTime);
		}
	}

	public void ChangeCameraPosition()
	{
		onMainMenu = false;
		Holoville.HOTween.HOTween.To(transform, 1, "position", cameraPosition[currentCameraPosition], false);
		Holoville.HOTween.HOTween.To(transform, 1, "rotation", cameraRotation[currentCameraPosition], false);
		// Wraps after entry 4, so the first call, from the GUI's StartGame, tweens back to entry 0
		// and undoes the roll gathered on the menu.
		currentCameraPosition++;
		if (currentCameraPosition > 4)
			currentCameraPosition = 0;
	}
}
