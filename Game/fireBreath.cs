/*
 * Switches a group of effect objects on or off together. StartSpell turns on particle emission and
 * lights for each entry in magicSpell, and EndSpell turns them off. An object that lacks one of
 * these components only has the other one switched.
 */
using UnityEngine;

[System.Serializable]
public class fireBreath : MonoBehaviour
{
    public GameObject[] magicSpell;

    public fireBreath()
    {

    }

    public virtual   void  StartSpell()
    {
        try
        {
            for (int i = 0; i < magicSpell.Length; ++i)
            {
                // A missing component tests as false through Unity's object-to-bool conversion.
                if (magicSpell[i].GetComponent(typeof(ParticleSystem)))
                {
                    ((ParticleSystem) magicSpell[i].GetComponent(typeof(ParticleSystem))).enableEmission = true;
                }
                if (magicSpell[i].GetComponent(typeof(Light)))
                {
                    ((Light) magicSpell[i].GetComponent(typeof(Light))).enabled = true;
                }
            }
        }
        catch (System.Exception e)
        {
            // An exception, such as one from a null entry, ends the loop early. Entries already
            // switched stay switched, and only the message is logged.
            print(e.Message);
        }
    }

    public virtual   void  EndSpell()
    {
        try
        {
            for (int i = 0; i < magicSpell.Length; ++i)
            {
                if (magicSpell[i].GetComponent(typeof(ParticleSystem)))
                {
                    ((ParticleSystem) magicSpell[i].GetComponent(typeof(ParticleSystem))).enableEmission = false;
                }
                if (magicSpell[i].GetComponent(typeof(Light)))
                {
                    ((Light) magicSpell[i].GetComponent(typeof(Light))).enabled = false;
                }
            }
        }
        catch (System.Exception e)
        {
            // As in StartSpell, entries before the failure stay switched off.
            print(e.Message);
        }
    }

    public virtual   void  Main()
    {

    }
}
