/*
 * Self-hiding skill popup: Show fills in the text, shows the level row only when a SkillInfo is
 * given, and Update hides the popup four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSkillInfo : MonoBehaviour
{
    public Text textLevel;
    public Text textInfo;
    public GameObject level;

    private float timer;
    void Update()
    {
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                timer = 0;
                Hide();
            }
        }
    }

    public void Show(string description, SkillInfo info = null)
    {
        // Calling Show again while the popup is visible restarts the full four seconds rather than
        // adding to them.
        timer = 4;
        textInfo.text = description;
        if (info != null)
        {
            level.gameObject.SetActive(true);
            textLevel.text = "Level " + info.level;
        }
        else
        {
            level.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
