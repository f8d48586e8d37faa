/*
 * Shows or hides targetObject every frame, depending on whether any of targetToggles is on. When
 * activeIf is true, any toggle on means active. When it is false, the meaning is reversed.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class dragonDemoActiveIf : MonoBehaviour
{
    public Toggle[] targetToggles;
    public GameObject targetObject;
    public bool activeIf;
    public dragonDemoActiveIf()
    {
        activeIf = true;
    }

    public virtual void  Update()
    {
        // Only whether this count is zero matters. An empty array counts as none on.
        var togglesOn = 0;
        for (int i = 0; i < targetToggles.Length; ++i)
        {
            if (targetToggles[i].isOn)
            {
                togglesOn++;
            }
        }
        if (togglesOn != 0 && activeIf == true)
        {
            targetObject.SetActive(true);
        }
        else if (togglesOn != 0 && activeIf == false)
        {
            targetObject.SetActive(false);
        }
        else if (togglesOn == 0 && activeIf == false)
        {
            // For example, with activeIf false and no toggle on, the object is shown.
            targetObject.SetActive(true);
        }
        else if (togglesOn == 0 && activeIf == true)
        {
            targetObject.SetActive(false);
        }
    }

    public virtual void  Main()
    {
    }
}
