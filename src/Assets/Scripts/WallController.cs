using UnityEngine;

/// <summary>
/// Holds only orientation and position; Start and Update do nothing.
/// </summary>
public class WallController : MonoBehaviour
{
	public enum directions{VERTICAL, HORIZONTAL};
	public directions direction;
	public Vector2 position;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
