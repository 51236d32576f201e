/*
 * Turns on one of three end screens, which are built inactive: a level result picked by number, or
 * the rewarded offer, reached through the static instance that Awake sets.
 */
using UnityEngine;

/// <summary>
/// Shows the level end screens and the rewarded-video offer.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject levelComplete;
    public GameObject levelFailed;
    public GameObject rewardedScreen;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only 4 and 5 do anything, and nothing here turns a screen off again.
    /// </summary>
    public void GameClick(int index)
    {
        if (index == 4)
        {
            levelComplete.SetActive(true);
        }
        else if (index == 5)
        {
            levelFailed.SetActive(true);
        }
    }

    public void ShowRewardedScreen()
    {
        rewardedScreen.SetActive(true);
    }
}
