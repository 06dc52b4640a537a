using UnityEngine;

public class Timer : MonoBehaviour
{
    private int duration;
    private float elapsed;
    private bool running;

    public void SetTimeDuration(int seconds)
    {
        duration = seconds;
    }

    public void Start()
    {
        elapsed = 0;
        running = true;
    }

    // Keeps the whole seconds used in "Seconds" for the game over dialog.
    public void pause()
    {
        running = false;
        PlayerPrefs.SetInt("Seconds", (int)elapsed);
    }

    // Counts scaled time, so it waits while time is frozen. ID 2 is the times up message.
    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            running = false;
            GameObject.Find("Main Camera").SendMessage("GameOverMessage", 2);
        }
    }
}
