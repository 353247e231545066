/*
 * Keeps the round's score, last score, best score and countdown as static state shared by the
 * spawner, enemies and menu. StartGame clears the score, reloads the saved best and refills the
 * timer. EndGame saves a new best and raises isEnd. The instance counts the timer down on each
 * physics step and draws the values.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    public static int timeRaund = 3000;

    private static int score = 0;
    private static int lastScore = 0;
    private static int bestScore = 0;


    public GUIStyle style;

    public static int timer;
    public static bool isEnd = false;


    public static void StartGame() {
        score = 0;
        // GetInt returns 0 when no best score has been saved yet.
        bestScore = PlayerPrefs.GetInt("bestScore");
        timer = timeRaund;
        isEnd = false;
        Time.timeScale = 1.0f;
    }
    public static void EndGame()
    {

        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("bestScore", bestScore);
        }
        lastScore = score;
        isEnd = true;

    }

    public static void Inc()
    {
        score++;
    }
    public static void Add(int num)
    {
        score+=num;
    }

    public static int getScore()
    {
        return score;
    }

    public static int getLastScore()
    {
        return lastScore;
    }

    public static int getBestScore()
    {
        return bestScore;
    }

	// Use this for initialization
	void Start () {
        StartGame();
	}
	
	void FixedUpdate () {
            // Once the countdown reaches zero, EndGame runs again on each later physics step until
            // StartGame refills the timer.
            if (timer > 0) timer--;
            else
            {
                EndGame();
            }
	}

    void OnGUI()
    {
        style.fontSize = (int)(Screen.height * 0.04f);
        float _x = Screen.width * 0.02f;
        float _y = Screen.height * 0.02f;
        float h = Screen.height * 0.15f;
        // The timer is divided by 50 for display, so the 3000-step round starts by showing 60.
        GUI.Label(new Rect(_x, _y / 2, Screen.width* 0.25f, h), "Best Score: " + getBestScore().ToString() + "\nScore: " + getScore().ToString() + "\nTimer: " + (timer/50).ToString(), style); 
    }

}
