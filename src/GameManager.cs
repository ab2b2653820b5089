/*
 * Keeps game state that other scripts reach through a static field: time since the scene loaded,
 * pause and end of game, and the player's level and experience. When experience reaches the
 * current threshold, the level goes up, GameUI opens card selection and time is paused until
 * StartGame is called. After a death or finish, StartGame no longer resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;
    public PlayManager playManager;
    public float timeInGame;
    bool paused;
    bool dead;
    public int maxlevel;

    private int level = 1;
    private int currentExp;
    private int currentMaxExp=6;

    public bool receiceEXP;
    void Awake()
    {
        if (gameManager!=this)
        {
            gameManager = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Adding zero draws the level label and experience bar without changing them, but only
        // when receiceEXP is set.
        AddEXP(0);
    }

    // Update is called once per frame
    void Update()
    {
        timeInGame = Time.timeSinceLevelLoad;
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        paused = true;
    }

    public void StartGame()
    {
        if (!dead)
        {
            Time.timeScale = 1;
            paused = false;
        }
    }

    public void AddEXP(int exp)
    {
        if (receiceEXP)
        {
            currentExp += exp;
            if (currentExp >= currentMaxExp)
            {
                if (level < maxlevel)
                {
                    level += 1;
                }
                else
                {
                    // At maxlevel, this last threshold still opens a card selection; no experience
                    // is taken after that.
                    receiceEXP = false;
                }


                // The old threshold is subtracted before SetExp raises it, and only one level is
                // gained per call. For example, at level 1 with 0 exp, adding 8 gives level 2, 2
                // exp and a threshold of 12.
                currentExp -= currentMaxExp;
                GameUI.gameUI.SelectCard();
                PauseGame();
            }
            SetExp();
            GameUI.gameUI.SetSlider((float)currentExp / currentMaxExp);
            GameUI.gameUI.SetLV(level);
            if(level >= maxlevel)
            {
                GameUI.gameUI.SetLV(level,"max");
            }
        }
    }

    void SetExp()
    {
        // Threshold for the next level: level 1 needs 6, which matches the initial value, level 2
        // needs 12 and level 3 needs 20.
        currentMaxExp = (level + 1) * (level + 2);
    }

    public void PlayerDead()
    {
        dead = true;
        PauseGame();
        GameUI.gameUI.Dead();
        PlaySound.mySound.SoundDeath();
    }


    public void PlayerFinish()
    {
        dead = true;
        PauseGame();
        GameUI.gameUI.Dead("你赢了");
    }

    public void GameQuit()
    {
        Application.Quit();
    }

    public void GameReStart()
    {
        SceneManager.LoadScene(0);
        // Resets the time scale, which pausing or ending the game leaves at 0, so the reloaded
        // scene runs.
        Time.timeScale = 1;
    }
}
