using UnityEngine;
using UnityEngine.UI;

public class BossListItem : MonoBehaviour
{
    public string bossName;
    public Text bossNameText;

    // Start is called before the first frame update
    void Start()
    {
        // Label text is set once at start, so a later change to bossName does not update it.
        bossNameText.text = bossName;
    }

    public void updateBossName()
    {
        LevelCreator.Instance.setBossFight(bossName);
    }
}
