/*
 * Tracks experience toward the next level through Utils and shows the level and the progress
 * toward it.
 */
using Bravivio;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevel : MonoBehaviour
{
    public Text levelText;
    public Text progressText;

    void Start()
    {
        ShowProgress();
    }

    public void UpdateProgress(int xp)
    {
        int point = Utils.GetXPPoint() + xp;
        // Gains at most one level per call. For example, 80 points plus 30 against a pass point of
        // 100 gives the next level with 10 points left; any excess past a second threshold stays
        // as points.
        if (point >= Utils.GetPassLevelPoint())
        {
            point -= Utils.GetPassLevelPoint();
            int newLevel = Utils.GetPlayerLevel() + 1;
            Utils.SetPlayerLevel(newLevel);
            HomeController.instance.ShowLevelBonus(newLevel);
        }
        Utils.SetXPPoint(point);
        ShowProgress();
    }

    void ShowProgress()
    {
        levelText.text = "Level " + Utils.GetPlayerLevel();
        progressText.text = Utils.GetXPPoint() + " / " + Utils.GetPassLevelPoint();
    }
}
