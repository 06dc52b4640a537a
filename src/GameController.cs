/*
 * Runs one truck-driving level. On start it freezes time and keeps only the truck and trailer
 * whose names were saved in PlayerPrefs. It also aims the camera and starts a countdown chosen by
 * scene index. Play begins only when hideObjective restores the time scale. UI buttons call the
 * pause, resume, restart, next and menu methods, while other scripts report the end through
 * GameOverMessage, which freezes time, stops the timer and fills the end dialog through
 * Createdialoge.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public GameObject PauseButton;
    public GameObject PauseDialoge;
    public GameObject GameControls;
    public GameObject TimeGameOver;
    public GameObject ScoreGameOver;
    public GameObject GameOverDialoge;
    public GameObject GameOverImage;
    public static bool IsGamePaused;
    public GameObject  Nextbutton;
    public static bool IsGameOver;
    private Sprite crashed;
    private Sprite timesUp;
    private Button pausebutton;
    public bool flight;
    public GameObject planeControls;
    private Timer timer;
    public static int[] TimerPerlevel;
    public GameObject[] Trailers;
    public GameObject[] Trucks;
    private AudioSource audiosource;
    private AudioClip win;
    private AudioClip failed;
    private bool showads;
    private string TruckName;
    private string TrailerName;
    public static int counter;
    public GameObject objective;
    public static bool showSteering;
    public bool trailer_look;
    public GameObject help;

   
   
    // Use this for initialization
    void Start () {

        showSteering = false;
        // Gameplay stays frozen at time scale 0 until hideObjective sets it back to 1.
        Time.timeScale = 0;
        objective = GameObject.Find("Objective");
        crashed = Resources.Load<Sprite>("Dialogs/car-crashed");
        timesUp = Resources.Load<Sprite>("Dialogs/TIMES-UP");
        Trucks = GameObject.FindGameObjectsWithTag("Truck");
        TruckName =  PlayerPrefs.GetString("TruckName");
        TrailerName = PlayerPrefs.GetString("TrailerName");
        // Deactivates every trailer in the inspector-filled array and every object tagged Truck
        // whose name differs from the saved one.
        trailerActive();
        truckActive();
        if (trailer_look)
        {
            // Follows the chosen trailer instead of the truck, from further back and higher up.
            Camera.main.GetComponent<SmoothFollow>().SetTarget(GameObject.Find(TrailerName).transform);
            Camera.main.GetComponent<SmoothFollow>().distance = 18;
            Camera.main.GetComponent<SmoothFollow>().height = 7;
        }
        audiosource = gameObject.AddComponent<AudioSource>();
        audiosource.rolloffMode = AudioRolloffMode.Linear;
        win = Resources.Load<AudioClip>("Sounds/mission_complete");
        failed = Resources.Load<AudioClip>("Sounds/fail");
        // Static flags outlive scene loads, so they are cleared each time a level starts.
        IsGameOver = false;
        IsGamePaused = false;   
        pausebutton = PauseButton.GetComponent<Button>();
        timer = new GameObject("Timer").AddComponent<Timer>();

        TimerPerlevel = new int[] {40, 150, 40, 40, 150, 40 ,150 , 40, 150, 40};
        // Scene index minus 4 picks the duration: scene 4 uses index 0 (40 seconds), scene 8 uses
        // index 4 (150 seconds). The ten entries cover scenes 4 to 13, and any other scene indexes
        // outside the array.
        createTimer(GameController.TimerPerlevel[Application.loadedLevel - 4]);
        if (Application.platform == RuntimePlatform.Android){
                        
        	AdsTest.ShowLeadboltAudioAD();
		}
	
    }
  
  
	public void PauseGame()
	{
        // The Android ad call comes before the guard, so it runs on every press, even when the
        // game is already paused or over.
        if (Application.platform == RuntimePlatform.Android)
        {
        
            AdsTest.Toggle_ads();
        }
	    if(IsGameOver ||IsGamePaused){
		    return;
	    }
	    else if(!IsGameOver && !IsGamePaused){
		 
		    IsGamePaused = true;
            PauseDialoge.SetActive(true);
		    Time.timeScale = 0;
	    }
		
	}
	public void ResumeGame()
	{
	    
	    // Clears the pause without checking IsGameOver.
	    IsGamePaused = false;
        PauseDialoge.SetActive(false);
		Time.timeScale = 1;
	}
	
	public void RestartGame(){
	
	    // Time scale is reset first because it stays 0 after a pause or game over. The Vertical
	    // virtual axis is unregistered so the reloaded scene can register it again.
	    Time.timeScale = 1;
        UnitySampleAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
		Application.LoadLevel(Application.loadedLevel);
	}
  
    public void NextButton()
    {
    
        // Same reset as RestartGame, then loads the following scene.
        Time.timeScale = 1;
        UnitySampleAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
        Application.LoadLevel(Application.loadedLevel + 1);
        
        
        
      
    }
	public void MainMenuButton()
	{
	    Time.timeScale = 1;
	    UnitySampleAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
		// Scene 1 is loaded as the menu.
		Application.LoadLevel(1);
	}

	
	/// <summary>
	/// Reuses the single Timer made in Start, so it must be called after that object exists.
	/// </summary>
	private Timer createTimer(int time){
		timer.SetTimeDuration(time);
        timer.Start ();
		return timer;
	}
	//messsage = 1 ->you win 
	//message = 2 -> times up
	//message = 3 -> crash
	public void GameOverMessage(int messageID) {

        if ( Application.platform == RuntimePlatform.Android)
        {
         
            AdsTest.ShowChatboost();
        }
		// An ID other than 1, 2 or 3 only triggers the Android ad call.
		if (messageID == 1) {
            IsGameOver = true;
			Time.timeScale = 0;
            timer.pause ();
            Createdialoge (null);
            audio.PlayOneShot (win);
            GameControls.SetActive(false);
			showads = false;

		}
		if (messageID == 2) {
            audio.PlayOneShot (failed);
			IsGameOver = true;
			Time.timeScale = 0;
			timer.pause ();
            Createdialoge (timesUp);
            GameControls.SetActive(false);
		    showads = false;

		}
		if (messageID == 3) {
            audio.PlayOneShot (failed);
			IsGameOver = true;
			Time.timeScale = 0;
			timer.pause ();
            Createdialoge (crashed);
            GameControls.SetActive(false);
			showads = false;
		}

	}

    /// <summary>
    /// A null sprite selects the win layout, which awards score, unlocks the next level and may
    /// show the Next button. Any other sprite is shown as the failure image, with the stored score
    /// left unchanged.
    /// </summary>
    private void Createdialoge(Sprite obj)
    {
        
        if (obj == null)
        {   
           
            GameOverDialoge.SetActive(true);
            TimeGameOver.  GetComponent<Text>(). text = PlayerPrefs.GetInt("Seconds").ToString()+ " Sec";
            ScoreGameOver.GetComponent<Text>().text = ScoreCalculator().ToString();
            // The level number is scene index minus 3, and the unlock record becomes one past it
            // unless it is already ahead. At scene 5 (level 2), a stored 1 or 2 becomes 3.
            if (PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3)
            {
                PlayerPrefs.SetInt("levels", (Application.loadedLevel-3)+1);
            }
            // Scenes below 13 have a following level for the Next button to load.
            if (Application.loadedLevel < 13)
            {
                Nextbutton.SetActive(true);
            }
            else
            {
                Nextbutton.SetActive(false);
            }
        }

        else
        {
            GameOverDialoge.SetActive(true);
            TimeGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Seconds")  + " Sec";
            ScoreGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Score").ToString();
            GameOverImage.GetComponent<Image>().sprite = obj;
            Nextbutton.SetActive(false);
           }
      
    }

    /// <summary>
    /// Adds 1000 to the stored score and saves it, so 2000 becomes 3000 and an unset score becomes
    /// 1000.
    /// </summary>
    private int ScoreCalculator()
    {
        int score;
        if (PlayerPrefs.GetInt("Score") == 0)
        {
            score = 1000;
        }
        else
        {
            score = PlayerPrefs.GetInt("Score") + 1000;
        }

        PlayerPrefs.SetInt("Score", score);
        return score;
    }



    private void truckActive()
    {


        foreach (GameObject truck in Trucks)
        {
            if (TruckName != truck.name)
            {
                truck.SetActive(false);
            }
        }
    }

    private void trailerActive()
    {

        foreach (GameObject Trailer in Trailers)
        {
            if (TrailerName != Trailer.name)
            {
                Trailer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// In flight levels the help panel shows for two seconds before the plane controls appear. Time
    /// scale is set to 1 first because Invoke waits in scaled time.
    /// </summary>
    public void hideObjective()
    {
        objective.SetActive(false);
        showSteering = true;
        if (flight)
        {
            help.SetActive(true);
            Time.timeScale = 1;
            Invoke("hideHelp",2);
        }
        else
        {
            Time.timeScale = 1;  
        }

    }

    private void hideHelp()
    {
        help.SetActive(false);
        planeControls.SetActive(true);
    }

     

   
}
