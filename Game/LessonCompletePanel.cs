using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// The award at the end of a lesson: the stars earned light one after another, with the xp and coins
/// gained. Closing it returns to the menu.
/// </summary>
public class LessonCompletePanel : MonoBehaviour
{
    private static LessonCompletePanel instance;

    private const float ANIMATION_TIME_SHOW = 0.3f;
    private const float DELAY_STAR = 0.5f;

    public GameObject container;
    public Star[] stars;
    public Text textXP;
    public Text textCoins;

    /// <summary>
    /// The panel object stays active (only its container hides), so it can always be found.
    /// </summary>
    public static LessonCompletePanel getInstance()
    {
        if (instance == null)
        {
            Object[] classInstances = FindObjectsOfType(typeof(LessonCompletePanel));
            if (classInstances.Length > 1)
            {
                Debug.Log("More than one instance of LessonCompletePanel was created");
            }
            instance = (LessonCompletePanel)classInstances[0];
        }
        return instance;
    }

    public void Show(int starCount, int xp, int coins)
    {
        textXP.text = "+" + xp + " XP";
        textCoins.text = "+" + coins;

        container.SetActive(true);
        container.transform.localScale = Vector3.zero;
        container.transform.DOScale(Vector3.one, ANIMATION_TIME_SHOW).SetEase(Ease.OutBack);

        // The earned stars pop in half a second apart, after the panel has opened.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].Reset();
            if (i < starCount)
            {
                stars[i].ShowWithDelay(DELAY_STAR * (i + 1));
            }
        }

        SoundManagerMain.getInstance().PlayLessonComplete(starCount);
    }

    public void Close()
    {
        SoundManager.getInstance().PlayClick();
        container.SetActive(false);
        SceneManager.LoadScene("MainMenu");
    }
}
