/*
 * Keeps a dragon's fin material in step with a separate body material by copying procedural
 * (Substance) parameters from bodyMaterial onto the renderer's own shared ProceduralMaterial. Each
 * frame, Update finds that material on demand. Two toggles then choose what is copied: the body's
 * colour adjustments go into the Spikes parameters, and the dirt, grunge, water, ice, snow and
 * moss parameters are copied under identical names. Any copy raises a private flag. LateUpdate,
 * which Unity runs after every Update of the frame, turns that flag into one texture rebuild and
 * clears it. Because of ExecuteInEditMode, the same loop also runs in the editor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
[ExecuteInEditMode()]
public class SFB_DragonMatchFins : MonoBehaviour
{
    /// <summary>
    /// Cached from this object's Renderer.sharedMaterial. It stays null while the renderer's
    /// material is not a ProceduralMaterial, and Update then tries again on the next frame. Because
    /// it is a shared material, every parameter written to it shows on every renderer that uses the
    /// same material asset.
    /// </summary>
    private ProceduralMaterial thisMaterial;
    
    /// <summary>
    /// The source of every copied value; it is only ever read. While it is unassigned, Update skips
    /// all copying, so the fins keep whatever values they already have.
    /// </summary>
    public ProceduralMaterial bodyMaterial;
    
    /// <summary>
    /// When true, the dirt, grunge and SFX parameters are copied from bodyMaterial under the same
    /// names every frame.
    /// </summary>
    public bool matchSFX;
    
    /// <summary>
    /// When true, the body's Body* colour and overlay values are copied into this material's
    /// Spikes* parameters every frame.
    /// </summary>
    public bool matchSpikesToBody;
    
    /// <summary>
    /// Set by any copy that changed a value and cleared only by RebuildTextures. It lets any number
    /// of parameter changes in one frame share a single texture rebuild.
    /// </summary>
    private bool rebuildTextures;
    
    /// <summary>
    /// Turns both toggles on by default. Unity then overwrites these fields with any serialized
    /// values saved on the component, so the defaults apply only where no saved value exists.
    /// </summary>
    public SFB_DragonMatchFins()
    {
        this.matchSFX = true;
        this.matchSpikesToBody = true;
    }
    
    public virtual void Update()
    {
        // Unity's object truth test is false for both null and destroyed objects, so the cache is
        // refilled after either. The as cast gives null instead of throwing when the material is
        // of another type. GetComponent needs a Renderer on the same GameObject to return one.
        if (!thisMaterial)
        {
            thisMaterial = (this.GetComponent<Renderer>().sharedMaterial as ProceduralMaterial);
        }
        // Both materials must exist before any Check method runs, because CheckSFX reads both of
        // them without testing either.
        if (bodyMaterial && thisMaterial)
        {
            if (matchSpikesToBody)
            {
                CheckSpikesToBody();
            }
            if (matchSFX)
            {
                CheckSFX();
            }
        }
    }
    
    /// <summary>
    /// Maps the body's colour settings onto spike parameters whose names differ: each Spikes* value
    /// takes its Body* counterpart, for example SpikesHue from BodyHue and SpikesOverlayColor from
    /// BodyOverlayColor. It writes only to thisMaterial. Its own null test covers thisMaterial but
    /// not bodyMaterial.
    /// </summary>
    public virtual void CheckSpikesToBody()
    {
        if (thisMaterial)
        {
            // A property is written only when the two values differ, so once both sides agree a
            // frame makes no Set calls and raises no rebuild. Example: with BodyHue 0.3 and
            // SpikesHue 0.5, this frame sets SpikesHue to 0.3 and raises the flag; next frame 0.3
            // equals 0.3 and nothing happens. The float test is exact, so even a tiny difference
            // causes a copy.
            if (thisMaterial.GetProceduralFloat("SpikesHue") != bodyMaterial.GetProceduralFloat("BodyHue"))
            {
                thisMaterial.SetProceduralFloat("SpikesHue", bodyMaterial.GetProceduralFloat("BodyHue"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesSaturation") != bodyMaterial.GetProceduralFloat("BodySaturation"))
            {
                thisMaterial.SetProceduralFloat("SpikesSaturation", bodyMaterial.GetProceduralFloat("BodySaturation"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesLightness") != bodyMaterial.GetProceduralFloat("BodyLightness"))
            {
                thisMaterial.SetProceduralFloat("SpikesLightness", bodyMaterial.GetProceduralFloat("BodyLightness"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesContrast") != bodyMaterial.GetProceduralFloat("BodyContrast"))
            {
                thisMaterial.SetProceduralFloat("SpikesContrast", bodyMaterial.GetProceduralFloat("BodyContrast"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesOverlayAO") != bodyMaterial.GetProceduralFloat("BodyOverlayAO"))
            {
                thisMaterial.SetProceduralFloat("SpikesOverlayAO", bodyMaterial.GetProceduralFloat("BodyOverlayAO"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesOverlayBlend") != bodyMaterial.GetProceduralFloat("BodyOverlayBlend"))
            {
                thisMaterial.SetProceduralFloat("SpikesOverlayBlend", bodyMaterial.GetProceduralFloat("BodyOverlayBlend"));
                rebuildTextures = true;
            }
            if (thisMaterial.GetProceduralFloat("SpikesRoughnessShift") != bodyMaterial.GetProceduralFloat("BodyRoughnessShift"))
            {
                thisMaterial.SetProceduralFloat("SpikesRoughnessShift", bodyMaterial.GetProceduralFloat("BodyRoughnessShift"));
                rebuildTextures = true;
            }
            // This is the only colour in the group, so it uses the colour getter and setter
            // instead of the float ones.
            if (thisMaterial.GetProceduralColor("SpikesOverlayColor") != bodyMaterial.GetProceduralColor("BodyOverlayColor"))
            {
                thisMaterial.SetProceduralColor("SpikesOverlayColor", bodyMaterial.GetProceduralColor("BodyOverlayColor"));
                rebuildTextures = true;
            }
        }
    }
    
    /// <summary>
    /// Copies twenty-one parameters from bodyMaterial under identical names, each only when it
    /// differs. It has no null test of its own and relies on the guard in Update that both
    /// materials are present.
    /// </summary>
    public virtual void CheckSFX()
    {
        if (thisMaterial.GetProceduralFloat("GroundDirtHeight") != bodyMaterial.GetProceduralFloat("GroundDirtHeight"))
        {
            thisMaterial.SetProceduralFloat("GroundDirtHeight", bodyMaterial.GetProceduralFloat("GroundDirtHeight"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GroundDirtLevel") != bodyMaterial.GetProceduralFloat("GroundDirtLevel"))
        {
            thisMaterial.SetProceduralFloat("GroundDirtLevel", bodyMaterial.GetProceduralFloat("GroundDirtLevel"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GroundDirtContrast") != bodyMaterial.GetProceduralFloat("GroundDirtContrast"))
        {
            thisMaterial.SetProceduralFloat("GroundDirtContrast", bodyMaterial.GetProceduralFloat("GroundDirtContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GroundDirtRoughness") != bodyMaterial.GetProceduralFloat("GroundDirtRoughness"))
        {
            thisMaterial.SetProceduralFloat("GroundDirtRoughness", bodyMaterial.GetProceduralFloat("GroundDirtRoughness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("GroundDirtColor") != bodyMaterial.GetProceduralColor("GroundDirtColor"))
        {
            thisMaterial.SetProceduralColor("GroundDirtColor", bodyMaterial.GetProceduralColor("GroundDirtColor"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("DirtAmount") != bodyMaterial.GetProceduralFloat("DirtAmount"))
        {
            thisMaterial.SetProceduralFloat("DirtAmount", bodyMaterial.GetProceduralFloat("DirtAmount"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("DirtGrunge") != bodyMaterial.GetProceduralFloat("DirtGrunge"))
        {
            thisMaterial.SetProceduralFloat("DirtGrunge", bodyMaterial.GetProceduralFloat("DirtGrunge"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("DirtContrast") != bodyMaterial.GetProceduralFloat("DirtContrast"))
        {
            thisMaterial.SetProceduralFloat("DirtContrast", bodyMaterial.GetProceduralFloat("DirtContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("DirtRoughness") != bodyMaterial.GetProceduralFloat("DirtRoughness"))
        {
            thisMaterial.SetProceduralFloat("DirtRoughness", bodyMaterial.GetProceduralFloat("DirtRoughness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("DirtColor") != bodyMaterial.GetProceduralColor("DirtColor"))
        {
            thisMaterial.SetProceduralColor("DirtColor", bodyMaterial.GetProceduralColor("DirtColor"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GrungeAmount") != bodyMaterial.GetProceduralFloat("GrungeAmount"))
        {
            thisMaterial.SetProceduralFloat("GrungeAmount", bodyMaterial.GetProceduralFloat("GrungeAmount"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GrungeContrast") != bodyMaterial.GetProceduralFloat("GrungeContrast"))
        {
            thisMaterial.SetProceduralFloat("GrungeContrast", bodyMaterial.GetProceduralFloat("GrungeContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("GrungeRoughness") != bodyMaterial.GetProceduralFloat("GrungeRoughness"))
        {
            thisMaterial.SetProceduralFloat("GrungeRoughness", bodyMaterial.GetProceduralFloat("GrungeRoughness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("GrungeColor") != bodyMaterial.GetProceduralColor("GrungeColor"))
        {
            thisMaterial.SetProceduralColor("GrungeColor", bodyMaterial.GetProceduralColor("GrungeColor"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXWaterLevel") != bodyMaterial.GetProceduralFloat("SFXWaterLevel"))
        {
            thisMaterial.SetProceduralFloat("SFXWaterLevel", bodyMaterial.GetProceduralFloat("SFXWaterLevel"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXIceLevel") != bodyMaterial.GetProceduralFloat("SFXIceLevel"))
        {
            thisMaterial.SetProceduralFloat("SFXIceLevel", bodyMaterial.GetProceduralFloat("SFXIceLevel"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXIceDetails") != bodyMaterial.GetProceduralFloat("SFXIceDetails"))
        {
            thisMaterial.SetProceduralFloat("SFXIceDetails", bodyMaterial.GetProceduralFloat("SFXIceDetails"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXSnow") != bodyMaterial.GetProceduralFloat("SFXSnow"))
        {
            thisMaterial.SetProceduralFloat("SFXSnow", bodyMaterial.GetProceduralFloat("SFXSnow"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXMoss") != bodyMaterial.GetProceduralFloat("SFXMoss"))
        {
            thisMaterial.SetProceduralFloat("SFXMoss", bodyMaterial.GetProceduralFloat("SFXMoss"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("SFXMossScale") != bodyMaterial.GetProceduralFloat("SFXMossScale"))
        {
            thisMaterial.SetProceduralFloat("SFXMossScale", bodyMaterial.GetProceduralFloat("SFXMossScale"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("SFXMossColor") != bodyMaterial.GetProceduralColor("SFXMossColor"))
        {
            thisMaterial.SetProceduralColor("SFXMossColor", bodyMaterial.GetProceduralColor("SFXMossColor"));
            rebuildTextures = true;
        }
    }
    
    /// <summary>
    /// Runs after every Update of the frame, so all changes made by the Check methods are gathered
    /// before a single rebuild. Example: if SpikesHue, SpikesLightness and DirtColor all changed
    /// this frame, the textures are regenerated once rather than three times.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (rebuildTextures)
        {
            RebuildTextures();
        }
    }
    
    public virtual void RebuildTextures()
    {
        // The flag is cleared after the rebuild request, so a later frame with no new changes
        // starts no further rebuild.
        thisMaterial.RebuildTextures();
        rebuildTextures = false;
    }
    
    public virtual void Main()
    {
    }
}
