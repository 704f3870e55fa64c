/*
 * Runs a two-player game on a 7 by 7 tile grid: each player first places a token on their starting
 * column, then on later turns either moves it or, after Tab, places a two-tile wall. Each frame
 * Update raycasts from the mouse into the shared hit field and passes control to updatePlayer or
 * updateWall, depending on the pick mode. Walls are stored twice: as index positions on
 * WallController, checked for overlap, and as blocking flags on TileController, read when finding
 * moves.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

    public GameObject GuiController;

	// Tiles
	public GameObject[] tiles = new GameObject[49];
	/// <summary>
	/// Indexed [x+3, y+3] from TileController.position, so board coordinates -3..3 map to indexes
	/// 0..6.
	/// </summary>
	private GameObject[,] tileMatrix;
	public RaycastHit hit;

	// Objs
	public GameObject wallPrefab;
	public GameObject playerPrefab;
	public GameObject boardPrefab;
	public GameObject tilePrefab;

	public GameObject playerRed;
	public GameObject playerBlue;
	private GameObject pickedPlayer;

	private ArrayList walls = new ArrayList();
	
	// Control variables
	private GameObject newWall;
	private GameObject newPlayer;
	private GameObject refTileForWall;
	/// <summary>
	/// Defaults to PLAYER_PICK, the first enum member, so the game opens in token mode.
	/// </summary>
	private pick pickedObj;
	/// <summary>
	/// Follows the preview wall's orientation: it flips with each right-click rotation and resets
	/// to true on entering wall mode, when the preview is recreated unrotated.
	/// </summary>
	public bool vertical = true;

	// Player turn variables
	public enum playerOwner {PLAYER_1, PLAYER_2};
	private playerOwner currentPlayer;

	// Use this for initialization
	private void Start () {
		tileMatrix = new GameObject[7,7];
		for (int i = 0; i < 49; i++)
		{
			int x = (int)tiles[i].GetComponent<TileController>().position.x;
			int y = (int)tiles[i].GetComponent<TileController>().position.y;

			// Example: a tile at position (-3, 2) goes to tileMatrix[0, 5]. Every tile position
			// must lie in -3..3.
			tileMatrix[x+3,y+3] = tiles[i];
		}
	}

	public void initGame()
	{
		playerRed.SetActive(false);
		playerBlue.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update () 
	{
        int availableWalls;
        if (currentPlayer == playerOwner.PLAYER_1)
            availableWalls = GuiController.GetComponent<GuiController>().wallsRedPlayer;
        else
            availableWalls = GuiController.GetComponent<GuiController>().wallsBluePlayer;

		// Tab switches mode only while the current player has walls left; at zero it is ignored
		// both ways. No raycast runs in a frame where the switch fires.
		if (Input.GetKeyDown(KeyCode.Tab)&&availableWalls>0)
		{
			if (pickedObj == pick.WALL_PICK)
			{
				pickedObj = pick.PLAYER_PICK;
				// A destroyed object compares equal to null in Unity, so updateWall builds a fresh
				// preview the next time wall mode starts.
				Destroy(newWall);
			}
			else
			{
				pickedObj = pick.WALL_PICK;
				switchOffAllTiles();
				pickedPlayer = null;
				vertical = true;
				refTileForWall = null;
			}
		}
		else
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// The result goes into the hit field so both update methods read the same hit; if
			// nothing is hit within 1000 units, neither runs.
			if(Physics.Raycast(ray,out hit, 1000f))
			{
				Debug.DrawLine(ray.origin,hit.point,Color.blue);
				switch (pickedObj){
					case pick.WALL_PICK: updateWall(); break;
					case pick.PLAYER_PICK: updatePlayer(); break;
				}
			}
		}
	}

	private void updatePlayer()
	{
		GameObject objHit = hit.transform.gameObject;

		// Until the red token is placed, PLAYER_1's turn is choosing a lit tile on index column 0
		// (x = -3), and the placement uses up the turn. PLAYER_2 does the same on index column 6.
		if (currentPlayer == playerOwner.PLAYER_1 && !playerRed.activeSelf)
		{
			for (int i = 0; i < 7; i++)
			{
				tileMatrix[0,i].GetComponent<TileController>().illuminate(true);
			}

			if (Input.GetMouseButtonDown(0) && objHit.GetComponent<TileController>().illuminated)
			{
				pickedPlayer = playerRed;
				pickedPlayer.SetActive(true);
				pickedPlayer.transform.position = new Vector3(objHit.transform.position.x,pickedPlayer.transform.position.y,objHit.transform.position.z);
				pickedPlayer.GetComponent<PlayerController>().position = objHit.GetComponent<TileController>().position;
				switchOffAllTiles();
				switchCurrentPlayer();
                pickedPlayer = null;
			}
		}

		if (currentPlayer == playerOwner.PLAYER_2 && !playerBlue.activeSelf)
		{
			for (int i = 0; i < 7; i++)
			{
				tileMatrix[6,i].GetComponent<TileController>().illuminate(true);
			}

			if (Input.GetMouseButtonDown(0) && objHit.GetComponent<TileController>().illuminated)
			{
				pickedPlayer = playerBlue;
				pickedPlayer.SetActive(true);
				pickedPlayer.transform.position = new Vector3(objHit.transform.position.x,pickedPlayer.transform.position.y,objHit.transform.position.z);
				pickedPlayer.GetComponent<PlayerController>().position = objHit.GetComponent<TileController>().position;
				switchOffAllTiles();
				switchCurrentPlayer();
                pickedPlayer = null;
			}
		}

		// A click on the current player's token selects it and lights its targets, a second click
		// deselects it, and a click on a lit tile moves the selected token there.
		if (Input.GetMouseButtonDown(0))
		{
			if (objHit.tag.Equals("Player")&&pickedPlayer!=objHit && objHit.GetComponent<PlayerController>().owner == currentPlayer)
			{
				pickedPlayer = objHit;
				illuminateAdjacentTiles(true);
			}
			else if (objHit.tag.Equals("Player")&&pickedPlayer==objHit)
			{
				illuminateAdjacentTiles(false);
				pickedPlayer = null;
			}
			else if (objHit.tag.Equals("Tile")&&pickedPlayer!=objHit&&objHit.GetComponent<TileController>().illuminated)
			{
				illuminateAdjacentTiles(false);
				pickedPlayer.GetComponent<PlayerController>().movePlayerToTile(objHit);
				// checkVictory runs before switchCurrentPlayer, so currentPlayer still names the
				// mover.
				checkVictory();
				pickedPlayer = null;
				switchCurrentPlayer();
			}
		}
	}

	/// <summary>
	/// A neighbouring tile held by a token is replaced by that token's own neighbours, which gives
	/// a jump; both tokens' tiles are then left out. Example with no walls: red at (0,0) and blue
	/// at (1,0) give (2,0), (1,1), (1,-1), (-1,0), (0,1) and (0,-1). Clearing recomputes this set,
	/// so it must run before the token moves.
	/// </summary>
	private void illuminateAdjacentTiles(bool turnOn)
	{
		ArrayList adjacentTiles = getAdjacentTilesToPlayer(pickedPlayer);
		
		Vector2 position1 = playerRed.GetComponent<PlayerController>().position;
		Vector2 position2 = playerBlue.GetComponent<PlayerController>().position;
		Vector2 currentPosition;

		ArrayList totalList = new ArrayList();

		foreach (GameObject tile in adjacentTiles)
		{
			currentPosition = tile.GetComponent<TileController>().position;

			if (currentPosition.Equals(position2))
			{
				ArrayList adjacentOverList = getAdjacentTilesToPlayer(playerBlue);
				totalList = appendIfNotPresent(totalList, adjacentOverList);
			}
			else if (currentPosition.Equals(position1))
			{
				ArrayList adjacentOverList = getAdjacentTilesToPlayer(playerRed);
				totalList = appendIfNotPresent(totalList, adjacentOverList);
			}
			else
			{
				totalList.Add(tile);
			}
		}

		foreach (GameObject selectableTile in totalList)
		{
			if (!selectableTile.GetComponent<TileController>().position.Equals(position2) && !selectableTile.GetComponent<TileController>().position.Equals(position1))
				selectableTile.GetComponent<TileController>().illuminate(turnOn);
		}
	}

	private void switchOffAllTiles() {
		Debug.Log ("Switching off!");
		for (int i = 0; i < 49; i++) {
			tiles[i].GetComponent<TileController>().illuminate(false);
		}
	}

	/// <summary>
	/// Returns the neighbours in index space in the order +x, -x, +y, -y. Board edges are skipped,
	/// and so is any side whose flag is set on the token's tile: xWallUp blocks +x, xWallDown -x,
	/// yWallUp +y, yWallDown -y.
	/// </summary>
	private ArrayList getAdjacentTilesToPlayer(GameObject player)
	{
		int x = (int)(player.GetComponent<PlayerController>().position.x)+3;
		int y = (int)(player.GetComponent<PlayerController>().position.y)+3;

		GameObject currentTile = tileMatrix[x,y];
		ArrayList adjacentTiles = new ArrayList();
		
		if (x != 6 && !currentTile.GetComponent<TileController>().xWallUp)
		{
			adjacentTiles.Add(tileMatrix[x+1,y]);
		}
		if (x != 0 && !currentTile.GetComponent<TileController>().xWallDown)
		{
			adjacentTiles.Add(tileMatrix[x-1,y]);
		}
		if (y != 6 && !currentTile.GetComponent<TileController>().yWallUp)
		{
			adjacentTiles.Add(tileMatrix[x,y+1]);
		}
		if (y != 0 && !currentTile.GetComponent<TileController>().yWallDown)
		{
			adjacentTiles.Add(tileMatrix[x,y-1]);
		}

		Debug.Log ("Adjacent Tiles: " + adjacentTiles.Count);

		return adjacentTiles;
	}

	/// <summary>
	/// Appends each item of list1 that is not already in list2, compared with Equals, and returns
	/// list2 itself, extended in place.
	/// </summary>
	private ArrayList appendIfNotPresent(ArrayList list1, ArrayList list2)
	{
		Debug.Log ("list1: " + list1.Count + ", list2: " + list2.Count);
		ArrayList returnList = list2;
		for (int i = 0; i<list1.Count; i++)
		{
			bool found = false;
			for (int j = 0; j<list2.Count; j++)
			{
				if (list1[i].Equals(list2[j]))
				{
					found = true;
					break;
				}
			}
			if (!found)
				returnList.Add(list1[i]);
		}
		return returnList;
	}

	private void updateWall()
	{
		if (newWall == null)
		{
			newWall = Instantiate(wallPrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			newWall.SetActive(false);
		}

		if (!newWall.activeSelf)
		{
			newWall.SetActive(true);
		}

		if (Input.GetMouseButtonDown(1))
		{
			newWall.transform.Rotate(new Vector3 (0,90,0));
			vertical = !vertical;
		}
		else if (Input.GetMouseButtonDown(0) && refTileForWall != null)
		{
			// The current preview becomes the committed wall. The blocking flags come from
			// refTileForWall, the last valid spot lockWall snapped to. Then the player's wall
			// count drops, the turn passes and the mode goes back to tokens.
			walls.Add (newWall);
			newWall = Instantiate(wallPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			if (!vertical)
				newWall.transform.Rotate(new Vector3(0,90,0));

			if (vertical)
			{
				setVerticalWallToTileRef(refTileForWall);
			}
			else
			{
				setHorizontalWallToTileRef(refTileForWall);
			}

            if (currentPlayer == playerOwner.PLAYER_1)
                GuiController.GetComponent<GuiController>().wallsRedPlayer--;
            else
                GuiController.GetComponent<GuiController>().wallsBluePlayer--;

			switchCurrentPlayer();
			pickedObj = pick.PLAYER_PICK;
			Destroy(newWall);
		}

		GameObject objHit = hit.transform.gameObject;

		checkMousePointing(objHit);


		if (objHit != null && objHit.tag == "Tile")
		{
			lockWall(objHit);
		}
	}


	private void checkMousePointing(GameObject objHit) {
	}

	/// <summary>
	/// Snaps the preview next to the hovered tile. Each branch stores an index position on the
	/// wall. If that overlaps a placed wall, it restores the previous position and returns, leaving
	/// the mesh and refTileForWall at the last valid spot. Otherwise it moves the mesh and sets
	/// refTileForWall.
	/// </summary>
	private void lockWall(GameObject toTile)
	{
		float newWallSizeX = newWall.collider.bounds.size.x;
		float newWallSizeZ = newWall.collider.bounds.size.z;
		float tileSizeX = toTile.collider.bounds.size.x;
		float tileSizeZ = toTile.collider.bounds.size.z;
		float tilePositionX = toTile.transform.position.x;
		float tilePositionZ = toTile.transform.position.z;

		Vector2 posOfTile = toTile.GetComponent<TileController>().position;
		Vector2 lockedPosition = newWall.GetComponent<WallController>().position;

		// Position in indexes
		int x = (int)toTile.GetComponent<TileController>().position.x+3;
		int y = (int)toTile.GetComponent<TileController>().position.y+3;

		// A vertical wall lies between two columns and spans two rows; on the top row it shifts
		// down one row. The corner tile (3,3) matches no branch. Example: tile (1,0) has index
		// (4,3); with the pointer left of its centre, the wall gets position (3,3) and
		// refTileForWall becomes tileMatrix[4,3].
		if (vertical)
		{
			newWall.GetComponent<WallController>().direction = WallController.directions.VERTICAL;
			if (hit.point.x<toTile.transform.position.x&&posOfTile.x!=-3&&posOfTile.y!=3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x-1>=0?x-1:x,y);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}

				newWall.transform.position = new Vector3(tilePositionX-(tileSizeX+newWallSizeX)/2, newWall.collider.bounds.size.y/2, tilePositionZ-(tileSizeZ-newWallSizeZ)/2);
				refTileForWall = tileMatrix[x,y];
			}
			else if (posOfTile.y!=3&&posOfTile.x!=3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x,y);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}
				
				newWall.transform.position = new Vector3(tilePositionX+(tileSizeX+newWallSizeX)/2, newWall.collider.bounds.size.y/2, tilePositionZ-(tileSizeZ-newWallSizeZ)/2);
				refTileForWall = tileMatrix[x+1,y];
			}
			else if (posOfTile.y==3&&posOfTile.x!=3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x,y-1);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}
				
				newWall.transform.position = new Vector3(tilePositionX+(tileSizeX+newWallSizeX)/2, newWall.collider.bounds.size.y/2, tilePositionZ-(tileSizeZ+newWallSizeZ)/2 +tileSizeZ);
				refTileForWall = tileMatrix[x+1,y-1];
			}
		}
		else
		{
			// A horizontal wall lies between two rows and spans two columns: below the tile if the
			// pointer is below its centre, otherwise above it. On column x = 3 it shifts left one
			// column and always goes below. Tiles that match no branch, such as (3,-3), leave the
			// preview where it was.
			newWall.GetComponent<WallController>().direction = WallController.directions.HORIZONTAL;
			if (hit.point.z<toTile.transform.position.z&&posOfTile.y!=-3&&posOfTile.x!=3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x,y-1>=0?y-1:y);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}

				newWall.transform.position = new Vector3(tilePositionX-(tileSizeX-newWallSizeX)/2, (boardPrefab.collider.bounds.size.y + newWall.collider.bounds.size.y)/2, tilePositionZ-(tileSizeZ+newWallSizeZ)/2);
				refTileForWall = tileMatrix[x,y-1];
			}
			else if (posOfTile.x!=3 && posOfTile.y!=3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x,y);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}

				newWall.transform.position = new Vector3(tilePositionX-(tileSizeX-newWallSizeX)/2, (boardPrefab.collider.bounds.size.y + newWall.collider.bounds.size.y)/2, tilePositionZ+(tileSizeZ+newWallSizeZ)/2);
				refTileForWall = tileMatrix[x,y];
			}
			else if (posOfTile.x==3 && posOfTile.y!=-3)
			{
				newWall.GetComponent<WallController>().position = new Vector2(x-1,y-1>=0?y-1:y);
				if (isCollidingToWall(newWall))
				{
					newWall.GetComponent<WallController>().position = lockedPosition;
					return;
				}

				newWall.transform.position = new Vector3(tilePositionX-(tileSizeX-newWallSizeX)/2 - (newWallSizeX - tileSizeX), (boardPrefab.collider.bounds.size.y + newWall.collider.bounds.size.y)/2, tilePositionZ-(tileSizeZ+newWallSizeZ)/2);
				refTileForWall = tileMatrix[x-1,y-1];
			}
		}
	}

	/// <summary>
	/// Blocks moves between index columns x-1 and x across rows y and y+1. This needs x ≥ 1 and y ≤
	/// 5, which lockWall's choice of reference tile provides.
	/// </summary>
	private void setVerticalWallToTileRef(GameObject tileRef)
	{
		int x = (int)tileRef.GetComponent<TileController>().position.x + 3;
		int y = (int)tileRef.GetComponent<TileController>().position.y + 3;


		tileMatrix[x,y].GetComponent<TileController>().xWallDown = true;
		tileMatrix[x,y+1].GetComponent<TileController>().xWallDown =  true;

		tileMatrix[x-1,y].GetComponent<TileController>().xWallUp = true;
		tileMatrix[x-1,y+1].GetComponent<TileController>().xWallUp = true;
	}

	/// <summary>
	/// Blocks moves between index rows y and y+1 across columns x and x+1, which needs x ≤ 5 and y
	/// ≤ 5.
	/// </summary>
	private void setHorizontalWallToTileRef(GameObject tileRef)
	{
		int x = (int)tileRef.GetComponent<TileController>().position.x + 3;
		int y = (int)tileRef.GetComponent<TileController>().position.y + 3;
		
		
		tileMatrix[x,y].GetComponent<TileController>().yWallUp = true;
		tileMatrix[x,y+1].GetComponent<TileController>().yWallDown =  true;
		
		tileMatrix[x+1,y].GetComponent<TileController>().yWallUp = true;
		tileMatrix[x+1,y+1].GetComponent<TileController>().yWallDown = true;
	}

	/// <summary>
	/// Every turn change passes through here, so the GUI's own active-player string flips in step
	/// with currentPlayer.
	/// </summary>
	private void switchCurrentPlayer()
	{
		switch (currentPlayer) 
		{
		case playerOwner.PLAYER_1:currentPlayer = playerOwner.PLAYER_2;
			break;
		case playerOwner.PLAYER_2:currentPlayer = playerOwner.PLAYER_1;
			break;
		}

        GuiController.GetComponent<GuiController>().ChangeActivePlayer();
	}

	/// <summary>
	/// Walls of the same direction clash when they share the fixed index and their span index
	/// differs by at most 1, since each covers two tiles. Walls of different directions clash only
	/// at the same position. Example: vertical walls at (3,3) and (3,4) clash; (3,3) and (3,5) do
	/// not.
	/// </summary>
	private bool isCollidingToWall(GameObject newWall)
	{
		foreach (GameObject wall in walls) 
		{
			if (!newWall.Equals(wall)){
				if (newWall.GetComponent<WallController>().direction == wall.GetComponent<WallController>().direction)
				{
					if (newWall.GetComponent<WallController>().direction == WallController.directions.VERTICAL)
					{
						if (newWall.GetComponent<WallController>().position.x==wall.GetComponent<WallController>().position.x && Mathf.Abs(newWall.GetComponent<WallController>().position.y-wall.GetComponent<WallController>().position.y) <= 1)
						{
							return true;
						}
					}
					else
					{
						if (newWall.GetComponent<WallController>().position.y==wall.GetComponent<WallController>().position.y && Mathf.Abs(newWall.GetComponent<WallController>().position.x-wall.GetComponent<WallController>().position.x)<=1)
						{
							return true;
						}
					}
				}
				else if (newWall.GetComponent<WallController>().position.x==wall.GetComponent<WallController>().position.x && newWall.GetComponent<WallController>().position.y==wall.GetComponent<WallController>().position.y)
				{
					Debug.Log("Collision!");
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// PLAYER_1's token starts on x = -3 and wins at x = 3; PLAYER_2's starts on x = 3 and wins at
	/// x = -3. The check reads the position after movePlayerToTile.
	/// </summary>
	private void checkVictory()
	{
		switch (currentPlayer)
		{
		case playerOwner.PLAYER_1: if (pickedPlayer!=null&&pickedPlayer.GetComponent<PlayerController>().position.x == 3) { Debug.Log ("Win");this.GuiController.GetComponent<GuiController>().Win("PLAYER_1");}break;
		case playerOwner.PLAYER_2: if (pickedPlayer!=null&&pickedPlayer.GetComponent<PlayerController>().position.x == -3) { Debug.Log ("Win");this.GuiController.GetComponent<GuiController>().Win("PLAYER_2");}break;
		}
	}

	//-- Picking detection
	private enum pick{PLAYER_PICK, WALL_PICK}

}
