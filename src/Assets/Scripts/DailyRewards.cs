/*
 * Runs a five-step daily reward streak kept in the PlayerPrefs key "dailyRewadsLevel".
 * ShowDailyRewards restarts the streak at 1 after a full cycle or when the server time is past the
 * given date plus the grace period. It then starts a coroutine that waits until no blocking menu
 * is open, shows the DailyReward menu and marks each day's tile. GetDailyRewards pays the coins
 * for the current level, advances the level and returns to the previous menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class DailyRewards : MonoBehaviour {
    /// <summary>
    /// Coins for levels 1 to 5, indexed by level minus 1.
    /// </summary>
    int[] arrWinCoins = new int[] { 80, 120, 160, 200, 500 }; 

    public void ShowDailyRewards(DateTime notyfDate)
    {

        int rewardsLevel = 1;
        if (PlayerPrefs.HasKey("dailyRewadsLevel"))
            rewardsLevel = PlayerPrefs.GetInt("dailyRewadsLevel");
        // Level 6 is stored after all five rewards are claimed, and here it starts a new cycle.
        if (rewardsLevel == 6) //1day code have 5 days awards
            rewardsLevel = 1;

        DateTime serverDate = DateTime.Parse(GlobalVariables.serverDateTime);
        // Extends the deadline by durationMultiPlicator seconds. If the server date is later than
        // that, the streak resets to level 1.
        notyfDate = notyfDate.AddSeconds(1 * GlobalVariables.durationMultiPlicator);

        if (serverDate.CompareTo(notyfDate) == 1)
            rewardsLevel = 1;
        PlayerPrefs.SetInt("dailyRewadsLevel", rewardsLevel);
        PlayerPrefs.Save();

        StartCoroutine(UpadateDailyRewards());       
    }

    public void GetDailyRewards()
    {
        // Reads the level with no default, so ShowDailyRewards must have stored it first. A
        // missing key reads as 0, and indexing at -1 throws.
        int rewardsLevel = PlayerPrefs.GetInt("dailyRewadsLevel");
        SaveMenager.AddMoney(arrWinCoins[rewardsLevel-1]);

        // Claiming level 5 stores 6, which the next ShowDailyRewards turns back into 1.
        rewardsLevel++;
        PlayerPrefs.SetInt("dailyRewadsLevel", rewardsLevel);
        PlayerPrefs.Save();

        GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().BackToLastMenu();

        PlayerPrefs.SetString("lastDailyRewards",GlobalVariables.serverDateTime);
    }

    IEnumerator UpadateDailyRewards()
    {
        bool stopDailyAwards = true;
        // Checks the current menu once per frame and keeps waiting while it is one of the listed
        // blocking menus.
        while (stopDailyAwards)
        {
            Menu currentMenu = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().CurrentMenu;
            if (currentMenu.name == "InAppAndroid" || currentMenu.name == "InAppIOS" || currentMenu.name == "Options" || currentMenu.name == "TextShare" || currentMenu.name == "Alert")
            {
                stopDailyAwards = true;
            }
            else
            {
                stopDailyAwards = false;
            }
            
            yield return new WaitForEndOfFrame();
        }

        Menu dailyReward = GameObject.Find("UiCanvasMainMenu").transform.FindChild("DailyReward").GetComponent<Menu>();
        GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().ShowMenu(dailyReward);

        GameObject parent = GameObject.Find("UiCanvasMainMenu").transform.FindChild("DailyReward").FindChild("Background").FindChild("MenuHolder").FindChild("MenuGrid").gameObject;
        Color selectedColor = new Color(141f / 255, 212f / 255, 1f);
        Color deselectedColor = new Color(77f / 255, 77f / 255, 77f / 255);
        int rewardsLevel = PlayerPrefs.GetInt("dailyRewadsLevel");
        Debug.Log("rewardsLevel " + rewardsLevel);
        // Tiles are named with their day after an underscore and are parsed by splitting on '_';
        // the tile named "20%" is skipped. Earlier days show Selected, later days show Deselected,
        // and only the current day gets the Arrow and an enabled, highlighted Claim button.
        foreach (Transform child in parent.transform)
        {
            if (child.name != "20%")
            {
                
                Button b = child.FindChild("Claim").GetComponent<Button>();
                int id = int.Parse(child.name.Split('_')[1]);
                child.FindChild("Arrow").gameObject.SetActive(false);
                b.enabled = false;
                b.GetComponent<Image>().color = deselectedColor;
                if (id > rewardsLevel)
                {
                    child.FindChild("Selected").gameObject.SetActive(false);
                    child.FindChild("Deselected").gameObject.SetActive(true);
                }

                if (id < rewardsLevel)
                {
                    child.FindChild("Selected").gameObject.SetActive(true);
                    child.FindChild("Deselected").gameObject.SetActive(false);
                }
                if (id == rewardsLevel)
                {
                    child.FindChild("Selected").gameObject.SetActive(false);
                    child.FindChild("Deselected").gameObject.SetActive(false);
                    child.FindChild("Arrow").gameObject.SetActive(true);
                    b.enabled = true;
                    b.GetComponent<Image>().color = selectedColor;
                }
            }
        }
    }
}
