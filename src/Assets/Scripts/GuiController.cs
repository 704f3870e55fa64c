/*
 * Draws every screen with Unity's immediate-mode GUI. OnGUI picks one by the guiStatus string,
 * which moves from INIT through SET_PLAYER_NAME and ON_GAME to WIN. It also keeps the wall
 * counters and the active-player string that GameController reads, decrements and flips. StartGame
 * swings the camera and hides the tokens, and Win makes the next OnGUI pass draw the victory
 * screen.
 */
using UnityEngine;

public class GuiController : MonoBehaviour {
    
    // Graphic Elements
    public GUISkin skin;
    public Texture texTitle;
    public Font bigFont;
    public Font smallFont;

    // Graphic Resources
    public Texture texRedPlayer;
    public Texture texBluePlayer;
    public Texture texAsbestos;
    public Texture texConcrete;
    public Texture texSunFlower;
    public Texture texOrange;

    // Game Board Properties
    public int wallsRedPlayer;
    public int wallsBluePlayer;

    // Other Componenets
    public GameObject gameController;
    public GameObject mainCamera;
    public GameObject winnerCelebration;
    public GameObject pianola;

    // Private var
    private string guiStatus = "INIT";
    private string activePlayer = "PLAYER_1";
    private string player_1_nickname = "Player";
    private string player_2_nickname = "Player 2";
    private string winPlayer;
    /// <summary>
    /// OnGUI runs several times per frame, so this flag starts the celebration and stops the music
    /// only once.
    /// </summary>
    private bool screenWinIsActive = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    void OnGUI()
    {
        GUI.skin = skin;

        // Main Menu
        switch(guiStatus)
        {
            case "INIT":
                InitMenu();
                break;
            case "SET_PLAYER_NAME":
                SetPlayerName();
                break;
            case "ON_GAME":
                OnGame();
                break;
            case "WIN":
                PlayerWin();
                break;
        }
    }

    void SetPlayerName()
    {
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 375, 10, 750, 350), texTitle, ScaleMode.ScaleToFit, true, 0);

        GUI.skin.font = smallFont;
        GUI.Label(new Rect(Screen.width / 2 - 123, Screen.height / 2, 250, 30), "Red player nickname");
        GUI.skin.font = bigFont;
        player_1_nickname = GUI.TextField(new Rect(Screen.width / 2 - 125, Screen.height / 2+20, 250, 30), player_1_nickname);
        GUI.skin.font = smallFont;
        GUI.Label(new Rect(Screen.width / 2 - 123, Screen.height / 2 + 20 + 80, 250, 30), "Blue player nickname");
        GUI.skin.font = bigFont;
        player_2_nickname = GUI.TextField(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 40+80, 250, 30), player_2_nickname);

        if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 180, 100, 20), "START"))
        {
            this.audio.Play();
            this.StartGame();
        }
    }
    
    void InitMenu()
    {
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 375, 10, 750, 350), texTitle, ScaleMode.ScaleToFit, true, 0);
    
        if (GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 2, 150, 50), "New game"))
        {
            // Draws the name form in this same pass; the state change keeps it on screen
            // afterwards.
            SetPlayerName();
            guiStatus = "SET_PLAYER_NAME";
            this.audio.Play();
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 2 + 65, 150, 50), "Exit"))
        {
            ExitGame();
        }
    }

    void StartGame()
    {
        // ChangeCameraPosition also clears the camera's onMainMenu flag, which stops the roll and
        // enables the C key.
        mainCamera.GetComponent<CameraController>().ChangeCameraPosition();
        guiStatus = "ON_GAME";
        gameController.GetComponent<GameController>().initGame();
    }

    void ExitGame()
    {
        Application.Quit();
    }

    void OnGame()
    {
        Texture texActivePlayer;
        Texture texUnactivePlayer;
        
        // The top band belongs to the red player and the bottom band to the blue player; each
        // shows its player colour only on that player's turn, otherwise texAsbestos.
        if (activePlayer == "PLAYER_1"){
            texActivePlayer = texRedPlayer;
            texUnactivePlayer = texAsbestos;
        }
        else{
            texActivePlayer = texAsbestos;
            texUnactivePlayer = texBluePlayer;
        }


        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height / 8), texActivePlayer, ScaleMode.ScaleAndCrop, true, 0);
        GUI.DrawTexture(new Rect(0, (7 * (Screen.height / 8)), Screen.width, Screen.height / 8), texUnactivePlayer, ScaleMode.ScaleAndCrop, true, 0);
       

        GUI.Label(new Rect(50, Screen.height / 16 - 14, 250, 40), player_1_nickname);
        GUI.Label(new Rect(50, 14 * Screen.height / 16 + 20, 250, 40), player_2_nickname);

        DrawPlayerRemainingWalls();
    }

    void DrawPlayerRemainingWalls()
    {
        Texture texActiveWall;
        Texture texUnactiveWall;
        
        if (activePlayer == "PLAYER_1"){
            texActiveWall = texSunFlower;
            texUnactiveWall = texConcrete;
        }
        else{
            texActiveWall = texConcrete;
            texUnactiveWall = texSunFlower;
        }

        // Bars sit at x = 275 + i*75; three walls give bars at 350, 425 and 500. The red row uses
        // sunflower on red's turn, otherwise concrete.
        for (int i=1; i<=wallsRedPlayer; i++)
        {
            GUI.DrawTexture(new Rect(275 + i*75, Screen.height / 16 - 12, 50, 20), texActiveWall, ScaleMode.ScaleAndCrop, true, 0);
        }

        for (int i = 1; i <= wallsBluePlayer; i++)
        {
            GUI.DrawTexture(new Rect(275 + i * 75, 14*Screen.height / 16 + 20, 50, 20), texUnactiveWall, ScaleMode.ScaleAndCrop, true, 0);
        }
    }

    public void ChangeActivePlayer()
    {
        if (activePlayer == "PLAYER_1")
            activePlayer = "PLAYER_2" ;
        else
            activePlayer = "PLAYER_1";
    }

    void PlayerWin()
    {
        string playerWin;

        // Any value other than PLAYER_1 shows the second nickname.
        if (winPlayer == "PLAYER_1")
            playerWin = player_1_nickname;
        else
            playerWin = player_2_nickname;
        
        
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texSunFlower, ScaleMode.ScaleAndCrop, true, 0);
        GUI.DrawTexture(new Rect(0, Screen.height/4, Screen.width, Screen.height/2), texOrange, ScaleMode.ScaleAndCrop, true, 0);


        // This changes the shared skin's label style, which carries into later passes, so it is
        // set back to white at size 16 for the footer.
        GUI.skin.label.normal.textColor = Color.black;
        GUI.skin.label.fontSize = 30;
        GUI.Label(new Rect(50, Screen.height / 2, Screen.width - 50, 140), playerWin + " WINS");

        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.fontSize = 16;
        GUI.Label(new Rect(50, 14 * Screen.height / 16 + 20, 250, 40), "Game Over");
        GUI.Label(new Rect(750, 14 * Screen.height / 16 + 20, 250, 40), "BRANONIA AND GARTERIX");


        // Activar Celebración
        if (!screenWinIsActive)
        {
            screenWinIsActive = true;
            this.winnerCelebration.GetComponent<WinnerCelebrationController>().Celebrate();
            this.pianola.GetComponent<PianolaController>().StopMusic();
        }

    }

    public void Win(string player)
    {
        this.winPlayer = player;
        this.guiStatus = "WIN";
    }
}
