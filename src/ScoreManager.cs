/*
 * Tracks the current run's score and coins in memory, loading the saved high score and coin total
 * at Start (0 when no key exists). UpdateHighScore saves the score only when it beats the best.
 * SavePlayerCoins writes the coin total only if it exceeds the stored one, so a smaller total
 * never overwrites it.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private static ScoreManager _instance = null;
    public static ScoreManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }
    int score;
    int highScore;
    int coins;

    // Use this for initialization
    void Start()
    {
        highScore = PlayerPrefs.GetInt(PlayersPrefCustomised.HighScore);
        coins = PlayerPrefs.GetInt(PlayersPrefCustomised.playerCoins);
    }

    public void UpdateScore(int amount)
    {
        score += amount;
    }

    public void UpdateHighScore()
    {
        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetInt(PlayersPrefCustomised.HighScore, highScore);
        }
    }

    public void UpdateCoins(int amount)
    {
        coins += amount;
    }

    public void SavePlayerCoins()
    {
        if (coins > PlayerPrefs.GetInt(PlayersPrefCustomised.playerCoins))
        {
            PlayersPrefCustomised.SetInt(PlayersPrefCustomised.playerCoins, coins);
        }
    }
}
