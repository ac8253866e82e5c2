/*
 * Binds one menu entry to a MenuLevel. SetLevel fills the texts, then asks GameManager for the
 * leaderboard best score and shows it when the callback runs. Clicks load the level through
 * MainMenuUIController.Instance.
 */
using TMPro;
using UnityEngine;

public class MenuLevelViewController : MonoBehaviour
{
    public TextMeshProUGUI levelTitle, levelDescription, bestScore;
    public MenuLevel level;

    private void Create()
    {
    }

    public void HandleClick()
    {
        MainMenuUIController.Instance.loadLevel(level);
    }

    public void showLeaderBoardForLevel() {
        GameManager.Instance.ShowLeaderBoard(level.levelName);
    }

    public void SetLevel(MenuLevel level)
    {
        int levelHighScore = PlayerPrefs.GetInt(level.levelName, 0);

        this.level = level;

        levelTitle.text = level.levelName;
        levelDescription.text = level.description;

        // bestScore may be unassigned on some entries, so every write checks for null, including
        // the one inside the callback.
        if (bestScore != null) {
            bestScore.text = "getting highscore...";
        }

        // Show Level High Score
        GameManager.Instance.getHighScore(level.levelName, (string leaderBoardName, UnityEngine.SocialPlatforms.IScore score) => {
            if (bestScore != null) {
                bestScore.text = score != null ? "Best : " + score.value : "No record yet";
                // A leaderboard score overwrites the local best score; no result keeps it. The
                // result screen compares against this value.
                if (score != null) PlayerPrefs.SetInt(level.levelName, (int)score.value);
            }
        });

        // A locked level destroys its own entry after setup, once the high score request has
        // already been made.
        if (this.level.locked)
        {
            Destroy(this.gameObject);
        }
    }
}
