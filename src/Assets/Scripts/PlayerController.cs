/*
 * Moves a player piece toward a tile over successive frames and plays its audio once per move:
 * movePlayerToTile sets the target, keeping the piece's own height, and raises a flag, then Update
 * steps toward it and plays the sound.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Vector3.zero means no move is pending.
	/// </summary>
	public Vector3 moveTo = Vector3.zero; 
	public float speed = 10f;
	public GameObject gameController; // The GameController object for this game.
	bool _mouseState;
	GameObject target;
	public Vector3 screenSpace;
	public Vector3 offset;
	public string playerColor; 
	public Vector2 position;
	public GameController.playerOwner owner;

	private bool showSound = false;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	void OnMouseDown() 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(!moveTo.Equals(Vector3.zero))
		{
			transform.position = Vector3.MoveTowards(transform.position, moveTo, speed*Time.deltaTime); 
			// MoveTowards lands exactly on the target once it is within one step, so this equality
			// ends the move.
			if(transform.position.Equals(moveTo))
			{
				moveTo = Vector3.zero; 
			}
		}

		if (showSound) 
		{
			audio.Play();
			showSound = false;
		}
	}

	public string whoAreYou()
	{
		return "I'm " + playerColor; 
	}

	public void movePlayerToTile(GameObject tileDestination)
	{
		// Set everything
		moveTo = new Vector3(tileDestination.transform.position.x, transform.position.y, tileDestination.transform.position.z); 
		position = tileDestination.GetComponent<TileController>().position; 

		// Make a sound
		showSound = true;
	}

}
