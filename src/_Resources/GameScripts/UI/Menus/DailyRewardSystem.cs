/*
 * Decides at startup whether to show a daily reward and which one, using the year, day of year and
 * reward index saved in PlayerPrefs. The first click that hits any GUI element pays the reward
 * out. Awake handles four cases: a visit on the day after the last claim advances the streak; a
 * second visit the same day hides the panel; any other gap restarts the streak at index 0. Awake
 * saves the new state at once, and Update and CashReward act only while the component stays
 * enabled.
 */
using UnityEngine;
using System;

public class DailyRewardSystem : MonoBehaviour
{
	///////////////////////////////
	// Variables
    public GUILayer guilayer;
    public GUITexture guiTexture;

    DateTime date;

    /// <summary>
    /// Index of the current reward, used both to pick from textures and in the CashReward switch;
    /// the wrap checks keep it between 0 and textures.Length-1.
    /// </summary>
    int lastReward;

    public Texture2D[] textures = new Texture2D[7];

	///////////////////////////////
	// Initialization
	///////////////////////////////

    void Awake()
    {

        date = DateTime.Now;
        
        // On a first run these default to 0 and match no real date, so a fresh install falls
        // through to the final else branch and starts at reward 0.
        int lastYear = PlayerPrefs.GetInt("LastDailyRewardYear", 0);
        int lastDay = PlayerPrefs.GetInt("LastDailyRewardDay", 0);
        lastReward = PlayerPrefs.GetInt("LastDailyReward", 0);

        // Incremento de 1 dia.
        if (lastYear == date.Year && (lastDay + 1 == date.DayOfYear))
        {
            guiTexture.gameObject.SetActive(true);
            lastReward++;

            // Wraps the streak: with seven textures, index 6 becomes 7, which is over 6, so the
            // cycle restarts at 0.
            if (lastReward > textures.Length-1)
                lastReward = 0;
            
            guiTexture.texture = textures[lastReward];

			MyAudioController.instance.PlaySound(Sounds.MI_DailyChallenge, 0.2f);
			
            StorePlayerPrefs();
        }
        // Si hemos pasado de año
        else if ((lastYear == (date.Year - 1)) && lastDay == (DateTime.IsLeapYear(lastYear) ? 366 : 365) && date.DayOfYear == 1)
        {
            // Covers a claim on day 1 after a claim on the previous year's last day, which is day
            // 366 in a leap year and day 365 otherwise.
            guiTexture.gameObject.SetActive(true);
            lastReward++;

            if (lastReward > textures.Length-1)
                lastReward = 0;

            guiTexture.texture = textures[lastReward];
			
			MyAudioController.instance.PlaySound(Sounds.MI_DailyChallenge, 0.2f);
			
            StorePlayerPrefs();
        }
        else if (lastYear == date.Year && lastDay == date.DayOfYear)
        {
            // Already claimed today: the panel stays hidden, and disabling the component stops
            // Update, so nothing is paid twice.
            guiTexture.gameObject.SetActive(false);
            this.enabled = false;
        }
        
        else
        {
            // A gap of more than a day, or no saved data, restarts the streak at the first reward.
            guiTexture.gameObject.SetActive(true);
            lastReward = 0;
            guiTexture.texture = textures[lastReward];
            MyAudioController.instance.PlaySound(Sounds.MI_DailyChallenge, 0.2f);
            StorePlayerPrefs();
        }

    }
    void StorePlayerPrefs()
    {
        // Awake calls this before the click in Update pays out, so once the panel is shown, the
        // day counts as claimed even if CashReward never runs.
        PlayerPrefs.SetInt("LastDailyReward", lastReward);
        PlayerPrefs.SetInt("LastDailyRewardYear", date.Year);
        PlayerPrefs.SetInt("LastDailyRewardDay", date.DayOfYear);
    }


    void Update()
    {
        if(Input.GetMouseButtonDown (0)){
            // Any hit pays out, because the switch below has only a default case.
            if(guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
            {
                switch(guilayer.HitTest(Input.mousePosition).name){  //check each of the gui objects name
                    default:
                        CashReward();
                        guiTexture.gameObject.SetActive(false);
                        this.enabled=false;
                        break;
                }

            }       
        }
    }
    void CashReward()
    {
        gameSystemInformationStorage storage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();

        // Indices 5 and 6 give ambrosia and 0 to 4 give coins; any other index pays nothing.
        switch(lastReward)
        {
            case 0:
                storage.AddCoins(5000, true, false, true);
                break;
            case 1:
                storage.AddCoins(15000, true, false, true);
                break;
            case 2:
                storage.AddCoins(5000, true, false, true);
                break;
            case 3:
                storage.AddCoins(20000, true, false, true);
                break;
            case 4:
                storage.AddCoins(5000,true, false, true);
                break;
            case 5:
                storage.AddAmbrosia(1, true, false);
                break;
            case 6:
                storage.AddAmbrosia(5, true, false);
                break;
            default:
                break;
        }
    }
}
