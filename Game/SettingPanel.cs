/*
 * Settings screen with on/off toggles for music, sound effects and vibration, plus buttons for the
 * tutorial, store rating, credits and an FPS display. Music and sound state are held by the two
 * manager singletons as volume levels, and vibration is held in the player profile. Each toggle
 * flips that stored state and then calls Refresh, which reads it back and shows exactly one image
 * of each on/off pair. Every button except the FPS one plays a click first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : FullScreenPanel
{
    public Image imageMusicOn;
    public Image imageMusicOff;
    public Image imageSoundOn;
    public Image imageSoundOff;
    public Image imageVibrateOn;
    public Image imageVibrateOff;
    public FullScreenPanel creditsPanel;

    /// <summary>
    /// This hides the base Show rather than overriding it, so Refresh runs only when Show is called
    /// through a SettingPanel reference; through a FullScreenPanel reference, only the base Show
    /// runs.
    /// </summary>
    new public void Show()
    {
        base.Show();
        Refresh();
    }

    private void Refresh()
    {
        // Any volume above zero counts as on.
        if (MusicManager.getInstance().getVolume() > 0)
        {
            imageMusicOn.gameObject.SetActive(true);
            imageMusicOff.gameObject.SetActive(false);
        }
        else
        {
            imageMusicOn.gameObject.SetActive(false);
            imageMusicOff.gameObject.SetActive(true);
        }

        if (SoundManager.getInstance().getVolume() > 0)
        {
            imageSoundOn.gameObject.SetActive(true);
            imageSoundOff.gameObject.SetActive(false);
        }
        else
        {
            imageSoundOn.gameObject.SetActive(false);
            imageSoundOff.gameObject.SetActive(true);
        }

        if (PlayerProfile.getInstance().IsVibrateEnabled())
        {
            imageVibrateOn.gameObject.SetActive(true);
            imageVibrateOff.gameObject.SetActive(false);
        }
        else
        {
            imageVibrateOn.gameObject.SetActive(false);
            imageVibrateOff.gameObject.SetActive(true);
        }
    }

    public void ToggleMusic()
    {
        SoundManager.getInstance().PlayClick();
        if (MusicManager.getInstance().getVolume() > 0)
        {
            MusicManager.getInstance().SetVolume(0f);
        }
        else
        {
            // Turning music back on restores the default level, not the previous one: a volume of
            // 0.4 that is muted and then unmuted comes back as VOLUME_DEFAULT.
            MusicManager.getInstance().SetVolume(MusicManager.VOLUME_DEFAULT);
        }
        Refresh();
    }

    public void ToggleSound()
    {
        SoundManager.getInstance().PlayClick();
        if (SoundManager.getInstance().getVolume() > 0)
        {
            SoundManager.getInstance().SetVolume(0f);
        }
        else
        {
            SoundManager.getInstance().SetVolume(SoundManager.VOLUME_DEFAULT);
        }
        Refresh();
    }

    public void ToggleVibrate()
    {
        SoundManager.getInstance().PlayClick();
        if (PlayerProfile.getInstance().IsVibrateEnabled())
        {
            PlayerProfile.getInstance().EnableVibrate(false);
        }
        else
        {
            PlayerProfile.getInstance().EnableVibrate(true);
        }
        Refresh();
    }

    public void ClickedTutorial()
    {
        SoundManager.getInstance().PlayClick();
        SFX.getInstance().SendStartGame(true, false, string.Empty);
    }

    public void ClickedRate()
    {
        SoundManager.getInstance().PlayClick();
        AppManager.getInstance().OpenGooglePlayStorePage();
    }

    public void ClickedCredits()
    {
        SoundManager.getInstance().PlayClick();
        creditsPanel.Show();
    }

    public void ClickedShowFPS()
    {
        QualityAutomater.getInstance().ShowFPS();
    }
}
