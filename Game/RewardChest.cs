/*
 * Animates a reward chest. Show reveals the sprite for the chest type, drops the chest in with a
 * bounce and schedules landing sounds and, on request, the opening. OpenChestAnimation plays three
 * squeeze pulses with matching attempt sounds. When the sequence ends, OpenChest plays the open
 * sound, hides the chest and raises OnOpen.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SpriteParticleEmitter;


public class RewardChest : MonoBehaviour 
{
	public delegate void OnOpenEvent();
	public event OnOpenEvent OnOpen;


    // Chest sprites
    public Image imageChestFirst;
    public Image imageChestCommon;
    public Image imageChestSilver;
    public Image imageChestRare;
    public Image imageChestLegendary;


    public DynamicEmitterUI dynamicEmitter;

    /// <summary>
    /// The sprite chosen by the last Show; Hide relies on Show having set it.
    /// </summary>
    Image imageChest;


	// Show Chest.
	public void Show(ChestType chestType, bool open = false)
    {

        // Only the legendary chest turns on the particle emitter, but Hide turns it off for every
        // type.
        switch (chestType)
        {
            case ChestType.FIRST: imageChest = imageChestFirst; break;
            case ChestType.COMMON: imageChest = imageChestCommon; break;
            case ChestType.SILVER: imageChest = imageChestSilver; break;
            case ChestType.RARE: imageChest = imageChestRare; break;
            case ChestType.LEGENDARY: 
                imageChest = imageChestLegendary; 
                dynamicEmitter.gameObject.SetActive(true);
                break;
        }

		imageChest.gameObject.SetActive (true);

		// From() makes the tween start 750 units above and fall to the current position over 0.8 s
		// with a bounce.
		transform.DOLocalMoveY (transform.localPosition.y+750, 0.8f).SetEase(Ease.OutBounce).From();
		// Invoke calls methods by name, so renaming PlayChestLandSound or OpenChestAnimation
		// silently stops these calls.
		Invoke ("PlayChestLandSound", 0.3f);
		Invoke ("PlayChestLandSound", 0.5f);

		if (open) 
		{
			Invoke ("OpenChestAnimation", 1.0f);
		}
	}


	public void Hide()
	{
		imageChest.gameObject.SetActive (false);
        dynamicEmitter.gameObject.SetActive(false);
	}

    void PlayChestLandSound()
    {
        SoundManagerMain.getInstance().PlayChestLand();
    }



	// Open Chest Animation.
	public void OpenChestAnimation()
	{
		// Pulses run 0.5 s, wait 0.3 s, 0.4 s, wait 0.15 s, then 0.4 s, so OpenChest runs 1.75 s
		// after this call.
		Sequence sequence = DOTween.Sequence ().OnComplete (OpenChest);
		sequence.Append (transform.DOScale (Vector3.one * 0.8f, 0.25f));
		sequence.Append (transform.DOScale (Vector3.one, 0.25f));
		sequence.AppendInterval (0.3f);

		sequence.Append (transform.DOScale (Vector3.one * 0.8f, 0.2f));
		sequence.Append (transform.DOScale (Vector3.one, 0.2f));
		sequence.AppendInterval (0.15f);

		sequence.Append (transform.DOScale (Vector3.one * 0.8f, 0.2f));
		sequence.Append (transform.DOScale (Vector3.one, 0.2f));

		// Sound times match each pulse's start: 0, then 0.5 + 0.3 = 0.8, then 0.8 + 0.4 + 0.15 =
		// 1.35 s. Changing the sequence timings means changing these too.
		Invoke ("PlaySound", 0.0f);
		Invoke ("PlaySound", 0.8f);
		Invoke ("PlaySound", 0.8f + 0.55f);
	}

	// Open Chest.
	void OpenChest()
	{
		SoundManagerMain.getInstance().PlayOpenChest();

		Hide ();

		if (OnOpen != null) {
			OnOpen ();
		}
	}

	// Play Sound for an open attempt.
	void PlaySound()
	{
		SoundManagerMain.getInstance().PlayOpenChestAttempt();
	}
}
