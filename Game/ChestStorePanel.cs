/*
 * Builds the chest row from the profile's ';'-separated chest keys, placing one ChestPackage per
 * entry in the container at the same index, and keeps that list indexed by slot. Tapping a
 * non-empty chest either requests opening it, when its slot is green, or shows ChestInfoPanel.
 * UnlockChest and RefreshUnlocked read the shared 'index;endTimestamp' record to mark the
 * unlocking slot and schedule a local notification for its end. OpenChest plays the reward, swaps
 * the slot for an empty chest and cancels that notification.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class ChestStorePanel : MonoBehaviour
{
	
	public ChestInfoPanel chestInfoPanel;
	public GameObject[] chestContainers;
	public ChestPackage emptyChestPrefab;
	public ChestPackage firstChestPrefab;
	public ChestPackage commonChestPrefab;
	public ChestPackage silverChestPrefab;
	public ChestPackage rareChestPrefab;
	public ChestPackage legendaryChestPrefab;

	private List<ChestPackage> chestPackages = new List<ChestPackage>();

	void Start()
	{
        foreach (string chestKey in PlayerProfile.getInstance().GetChestKeys().Split(';'))
        {
			// Declared inside the loop so each click handler captures its own package.
			ChestPackage chestPackage = null;
			ChestType chestType = Util.ParseEnum<ChestType>(chestKey);
			switch (chestType)
			{
				case ChestType.NONE:
                    // chestPackages.Count is the slot index of the entry being built, so
                    // chestContainers needs one container per key.
                    chestPackage = Instantiate(emptyChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
				case ChestType.FIRST:
                    chestPackage = Instantiate(firstChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
				case ChestType.COMMON:
                    chestPackage = Instantiate(commonChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
				case ChestType.SILVER:
                    chestPackage = Instantiate(silverChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
				case ChestType.RARE:
                    chestPackage = Instantiate(rareChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
				case ChestType.LEGENDARY:
                    chestPackage = Instantiate(legendaryChestPrefab, chestContainers[chestPackages.Count].transform);
					break;
			}

			chestPackage.transform.localPosition = Vector3.zero;

            // Empty slots get no click handler.
            if (chestType != ChestType.NONE)
            {
				chestPackage.OnClick += (ChestType type) => {
					if (chestPackage.IsReadyToOpen())
					{
						SFX.getInstance().SendOpenChestRequest(chestPackage.GetChestIndex(), chestPackage.chestType, false);
					}
					else
					{
						chestInfoPanel.ShowRewardInfo(chestPackage);
					}
				};
                    
            }

            chestPackage.Init(chestPackages.Count);
            chestPackages.Add(chestPackage);
        }
		// Runs after every slot exists, since it indexes chestPackages by the recorded slot.
		RefreshUnlocked();
	}

	public void UnlockChest(bool clearPrevNotification = false)
	{
		SoundManagerMain.getInstance().PlayUnlockChest();

		RefreshUnlocked();

		if (clearPrevNotification) 
		{
			NotifyManager.getInstance().RemoveScheduledNotification(NotifyManager.NotifyType.CHEST_OPEN);
		}

		string chestUnlocked = AppManager.getInstance().GetChestUnlocked();
		if (!chestUnlocked.Equals(string.Empty))
		{
			int secondsRemain = (int) (long.Parse(chestUnlocked.Split(';')[1]) - Util.GetCurrentTimestamp());
			if (secondsRemain > 0)
			{
				int chestIndex = int.Parse(chestUnlocked.Split(';')[0]);
				ChestType chestType = chestPackages[chestIndex].chestType;
				// Rounded up to whole hours: 5400 s schedules the notification in 2 hours.
				int hoursRemain = (int) Mathf.Ceil(secondsRemain/3600f);
				NotifyManager.getInstance().ScheduleNotification(NotifyManager.NotifyType.CHEST_OPEN, Util.ToTitleCase(chestType.ToString()) + " Chest unlocked!", hoursRemain);
			}
		}
	}

    public void OpenChest(int chestIndex, string chestKeys, int coins, int gems, string skillRewards)
	{
        chestPackages[chestIndex].ShowBonus(chestKeys, coins, gems, skillRewards);

        Destroy(chestPackages[chestIndex].gameObject);

        // An empty chest takes the freed slot under the same index, so indices in later unlock
        // records still line up.
        ChestPackage emptyChestPackage = Instantiate(emptyChestPrefab, chestContainers[chestIndex].transform);
        emptyChestPackage.Init(chestIndex);
        emptyChestPackage.transform.localPosition = Vector3.zero;
        chestPackages[chestIndex] = emptyChestPackage;

		NotifyManager.getInstance().RemoveScheduledNotification(NotifyManager.NotifyType.CHEST_OPEN);
	}

	private void RefreshUnlocked()
	{
		string chestUnlocked = AppManager.getInstance().GetChestUnlocked();
		if (!chestUnlocked.Equals(string.Empty))
		{
            int chestIndex = int.Parse(chestUnlocked.Split(';')[0]);
            // Only the flag is set; the slot's own Update then drives its countdown display.
            chestPackages[chestIndex].SetUnlocked();
			chestInfoPanel.Refresh();
		}
	}

	public void Show()
	{
		foreach (ChestContainer chestContainer in GetComponentsInChildren<ChestContainer>())
		{
			chestContainer.Show();
		}
	}

	public void Hide()
	{
		foreach (ChestContainer chestContainer in GetComponentsInChildren<ChestContainer>())
		{
			chestContainer.Hide();
		}
	}
}
