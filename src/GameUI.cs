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
    int secord =0;
    int maxtine;
    int currentminutes;
    int currentsecord;
    bool timeout;

    // Awake runs before any Start, so GameManager's Start finds the UI whatever their order
    void Awake()
    {
        // Each new instance overwrites the static rather than being kept to one.
        if (gameUI != this)
        {
            gameUI = this;
        }
        // Countdown length in seconds: 20 * 60 + 0 = 1200.
        maxtine = minutes * 60 + secord;
    }

    // Update is called once per frame
    void Update()
    {
        int tim = (int)GameManager.gameManager.timeInGame;
        int time = maxtine - tim;
        if (!timeout)
        {
            // Finish fires once, when less than one second remains; timeout stops all later checks
            // and text updates.
            if (time < 1)
            {
                timeout = true;
                GameManager.gameManager.PlayerFinish();
            }
        int minu = time / 60;
        int s = time % 60;
        
        // The text is rebuilt only when the shown minute or second changes.
        if (s != currentsecord ||minu != currentminutes)
            {
                currentsecord =s;
                currentminutes = minu;
                string mini = "";
                // Pads to two digits, so 65 seconds left shows as 01:05.
                if (currentminutes > 9)
                {
                    mini = currentminutes.ToString();
                }
                else
                {
                    mini="0"+ currentminutes.ToString();
                }

                string sec = ":";

                if (currentsecord > 9)
                {
                    sec+= currentsecord.ToString();
                }
                else
                {
                    sec += "0"+currentsecord.ToString();
                }

                timeText.text = mini + sec;
            }
        }
    }
    public void SetLV(int level)
    {
        text.text = "Lv" + level.ToString();
    }
    /// <summary>
    /// The added text follows the number directly, e.g. Lv10max.
    /// </summary>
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
        // The parent is activated first so the animator is running when Play is called.
        deadUI.transform.parent.gameObject.SetActive(true);
        deadUI.Play("dead");
    }

    public void Dead(string ttt)
    {
        deadText.text = ttt;
        deadUI.transform.parent.gameObject.SetActive(true);
        deadUI.Play("dead");
    }

    /// <summary>
    /// Plays only the animation; the game is paused separately by GameManager.
    /// </summary>
    public void SelectCard()
    {
        selectUI.Play("appear");
    }

    public void CloseCard()
    {
        selectUI.Play("default");
    }





}
