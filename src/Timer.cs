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

    public void pause()
    {
        running = false;
    }

    // Counts scaled time, so it waits while time is frozen. The whole seconds used are kept in
    // "Seconds" for the game over dialog; ID 2 is the times up message.
    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        PlayerPrefs.SetInt("Seconds", (int)elapsed);
        if (elapsed >= duration)
        {
            running = false;
            GameObject.Find("Main Camera").SendMessage("GameOverMessage", 2);
        }
    }
}
