/*
 * Drives the in-game display through a static instance. It counts down from 20 minutes against
 * GameManager's elapsed time and ends the game with PlayerFinish when time runs out. It also sets
 * the level label, the experience and health sliders, the end screen and the card panel
 * animations.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public static GameUI gameUI;

    public Slider slider;
    public TextMeshProUGUI text;
    public Slider bloodSlider;
    public Animator deadUI;
    public Animator selectUI;
    public TextMeshProUGUI deadText;
    public TextMeshProUGUI timeText;

    int minutes =20;  //最大时间20分钟
    int seconds =0;
    int maxTime;
    int currentMinutes;
    int currentSeconds;
    bool timeout;

    // Awake runs before any Start, so GameManager's Start finds the UI whatever their order
    void Awake()
    {
        if (gameUI != this)
        {
            gameUI = this;
        }
        maxTime = minutes * 60 + seconds;
    }

    // Update is called once per frame
    void Update()
    {
        int elapsed = (int)GameManager.gameManager.timeInGame;
        // Seconds remaining are 1200 minus the elapsed time, so after 125 seconds, 1075 are left.
        int left = maxTime - elapsed;
        if (!timeout)
        {
            if (left < 1)
            {
                // The flag makes PlayerFinish fire only once and skips all later countdown work,
                // so the text stops changing after this frame.
                timeout = true;
                GameManager.gameManager.PlayerFinish();
            }
        int minute = left / 60;
        int second = left % 60;
        
        // The text is rebuilt only when the shown minute or second changes, not on every frame.
        if (second != currentSeconds ||minute != currentMinutes)
            {
                currentSeconds =second;
                currentMinutes = minute;
                string minuteText = "";
                if (currentMinutes > 9)
                {
                    minuteText = currentMinutes.ToString();
                }
                else
                {
                    // Both parts are padded to two digits: 1075 seconds left shows as 17:55, and
                    // 605 shows as 10:05.
                    minuteText="0"+ currentMinutes.ToString();
                }

                string secondText = ":";

                if (currentSeconds > 9)
                {
                    secondText+= currentSeconds.ToString();
                }
                else
                {
                    secondText += "0"+currentSeconds.ToString();
                }

                timeText.text = minuteText + secondText;
            }
        }
    }
    public void SetLV(int level)
    {
        text.text = "Lv" + level.ToString();
    }
    public void SetLV(int level,string add)
    {
        text.text ="Lv" + level.ToString()+ add;
    }

    public void SetSlider(float value)
    {
        slider.value = value;
    }

     public void SetBlood(float value)
    {
        bloodSlider.value = value;
    }

    public void Dead()
    {
        // The animator's parent object holds the end screen, so it is switched on before the dead
        // state plays.
        deadUI.transform.parent.gameObject.SetActive(true);
        deadUI.Play("dead");
    }

    public void Dead(string message)
    {
        deadText.text = message;
        deadUI.transform.parent.gameObject.SetActive(true);
        deadUI.Play("dead");
    }

    public void SelectCard()
    {
        selectUI.Play("appear");
    }

    public void CloseCard()
    {
        selectUI.Play("default");
    }





}
