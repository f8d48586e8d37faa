/*
 * Keeps a dragon head material in step with a separate body material by copying procedural
 * (Substance) parameters from bodyMaterial onto the renderer's own shared ProceduralMaterial.
 * Update finds that material on demand and then runs up to five Check methods, each chosen by a
 * matching toggle. Three of them copy parameters under identical names. The other two copy the
 * body's Body* colour settings into differently named Ridges* and ArmoredSkin* parameters. Each
 * Check method reads only from bodyMaterial and writes only to thisMaterial, so with two distinct
 * materials the order of the calls does not change the outcome. Any change raises a flag, which
 * LateUpdate turns into one texture rebuild per frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
[ExecuteInEditMode()]
public class SFB_DragonMatchHead_A : MonoBehaviour
{
    /// <summary>
    /// Taken from this object's Renderer.sharedMaterial on demand. It stays null, and is looked up
    /// again every frame, while that material is not a ProceduralMaterial. Writes to it affect
    /// every renderer sharing the same material asset.
    /// </summary>
    private ProceduralMaterial thisMaterial;
    
    /// <summary>
    /// The only source of values; nothing here writes to it. While it is unassigned, Update copies
    /// nothing and the head keeps its current parameters.
    /// </summary>
    public ProceduralMaterial bodyMaterial;
    
    /// <summary>
    /// When true, this material's Body* parameters are kept equal to the same-named parameters on
    /// bodyMaterial.
    /// </summary>
    public bool matchBody;
    
    /// <summary>
    /// When true, the Underside* parameters are kept equal to the same-named ones on bodyMaterial.
    /// </summary>
    public bool matchUnderside;
    
    /// <summary>
    /// When true, the dirt, grunge and SFX parameters are kept equal to the same-named ones on
    /// bodyMaterial.
    /// </summary>
    public bool matchSFX;
    
    /// <summary>
    /// When true, the Ridges* parameters follow the body's Body* values. This works without
    /// matchBody, because the values are read from bodyMaterial directly and not from this
    /// material's own Body* parameters.
    /// </summary>
    public bool matchRidgesToBody;
    
    /// <summary>
    /// When true, the ArmoredSkin* parameters follow the body's Body* values, read from
    /// bodyMaterial in the same way as for the ridges.
    /// </summary>
    public bool matchArmoredSkinToBody;
    
    /// <summary>
    /// Raised by any Check method that changed a value and cleared only in RebuildTextures. It
    /// collects all changes from one frame so that the textures are rebuilt once rather than once
    /// per parameter.
    /// </summary>
    private bool rebuildTextures;
    
    /// <summary>
    /// Turns every toggle on by default. Serialized values saved on the component replace these
    /// after construction, so the defaults matter only where nothing was saved.
    /// </summary>
    public SFB_DragonMatchHead_A()
    {
        this.matchBody = true;
        this.matchUnderside = true;
        this.matchSFX = true;
        this.matchRidgesToBody = true;
        this.matchArmoredSkinToBody = true;
    }
    
    public virtual void Update()
    {
        // The Unity object test treats destroyed objects as null too, so a lost material is looked
        // up again. The as cast yields null instead of throwing for a non-procedural material. A
        // Renderer must be present on the same GameObject for GetComponent to return one.
        if (!thisMaterial)
        {
            thisMaterial = (this.GetComponent<Renderer>().sharedMaterial as ProceduralMaterial);
        }
        // None of the Check methods tests either material, so this guard is the only protection
        // against copying to or from a missing material.
        if (bodyMaterial && thisMaterial)
        {
            if (matchBody)
            {
                CheckBody();
            }
            if (matchUnderside)
            {
                CheckUnderside();
            }
            if (matchSFX)
            {
                CheckSFX();
            }
            if (matchRidgesToBody)
            {
                CheckRidgesToBody();
            }
            if (matchArmoredSkinToBody)
            {
                CheckArmoredSkinToBody();
            }
        }
    }
    
    /// <summary>
    /// Copies the body's colour adjustments into the ridge parameters, pairing each Ridges* name
    /// with its Body* counterpart, for example RidgesOverlayAO from BodyOverlayAO. The values come
    /// from bodyMaterial, not from this material's own Body* parameters.
    /// </summary>
    public virtual void CheckRidgesToBody()
    {
        // Example: with BodyHue 0.25 on the body and RidgesHue 0.6 here, this frame writes 0.25
        // and raises the flag. On the next frame the values are equal, so there is no write and no
        // rebuild. The comparison is exact, so any difference at all causes a copy.
        if (thisMaterial.GetProceduralFloat("RidgesHue") != bodyMaterial.GetProceduralFloat("BodyHue"))
        {
            thisMaterial.SetProceduralFloat("RidgesHue", bodyMaterial.GetProceduralFloat("BodyHue"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesSaturation") != bodyMaterial.GetProceduralFloat("BodySaturation"))
        {
            thisMaterial.SetProceduralFloat("RidgesSaturation", bodyMaterial.GetProceduralFloat("BodySaturation"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesLightness") != bodyMaterial.GetProceduralFloat("BodyLightness"))
        {
            thisMaterial.SetProceduralFloat("RidgesLightness", bodyMaterial.GetProceduralFloat("BodyLightness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesContrast") != bodyMaterial.GetProceduralFloat("BodyContrast"))
        {
            thisMaterial.SetProceduralFloat("RidgesContrast", bodyMaterial.GetProceduralFloat("BodyContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesOverlayAO") != bodyMaterial.GetProceduralFloat("BodyOverlayAO"))
        {
            thisMaterial.SetProceduralFloat("RidgesOverlayAO", bodyMaterial.GetProceduralFloat("BodyOverlayAO"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesOverlayBlend") != bodyMaterial.GetProceduralFloat("BodyOverlayBlend"))
        {
            thisMaterial.SetProceduralFloat("RidgesOverlayBlend", bodyMaterial.GetProceduralFloat("BodyOverlayBlend"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("RidgesRoughnessShift") != bodyMaterial.GetProceduralFloat("BodyRoughnessShift"))
        {
            thisMaterial.SetProceduralFloat("RidgesRoughnessShift", bodyMaterial.GetProceduralFloat("BodyRoughnessShift"));
            rebuildTextures = true;
        }
        // The single colour property in this group uses the colour getter and setter instead of
        // the float ones.
        if (thisMaterial.GetProceduralColor("RidgesOverlayColor") != bodyMaterial.GetProceduralColor("BodyOverlayColor"))
        {
            thisMaterial.SetProceduralColor("RidgesOverlayColor", bodyMaterial.GetProceduralColor("BodyOverlayColor"));
            rebuildTextures = true;
        }
    }
    
    /// <summary>
    /// Uses the same Body* sources as CheckRidgesToBody but writes them to the ArmoredSkin*
    /// parameters. With both toggles on, one change to BodyHue on the body material moves RidgesHue
    /// and ArmoredSkinHue in the same frame, and only one rebuild follows.
    /// </summary>
    public virtual void CheckArmoredSkinToBody()
    {
        if (thisMaterial.GetProceduralFloat("ArmoredSkinHue") != bodyMaterial.GetProceduralFloat("BodyHue"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinHue", bodyMaterial.GetProceduralFloat("BodyHue"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinSaturation") != bodyMaterial.GetProceduralFloat("BodySaturation"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinSaturation", bodyMaterial.GetProceduralFloat("BodySaturation"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinLightness") != bodyMaterial.GetProceduralFloat("BodyLightness"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinLightness", bodyMaterial.GetProceduralFloat("BodyLightness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinContrast") != bodyMaterial.GetProceduralFloat("BodyContrast"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinContrast", bodyMaterial.GetProceduralFloat("BodyContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinOverlayAO") != bodyMaterial.GetProceduralFloat("BodyOverlayAO"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinOverlayAO", bodyMaterial.GetProceduralFloat("BodyOverlayAO"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinOverlayBlend") != bodyMaterial.GetProceduralFloat("BodyOverlayBlend"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinOverlayBlend", bodyMaterial.GetProceduralFloat("BodyOverlayBlend"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("ArmoredSkinRoughnessShift") != bodyMaterial.GetProceduralFloat("BodyRoughnessShift"))
        {
            thisMaterial.SetProceduralFloat("ArmoredSkinRoughnessShift", bodyMaterial.GetProceduralFloat("BodyRoughnessShift"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("ArmoredSkinOverlayColor") != bodyMaterial.GetProceduralColor("BodyOverlayColor"))
        {
            thisMaterial.SetProceduralColor("ArmoredSkinOverlayColor", bodyMaterial.GetProceduralColor("BodyOverlayColor"));
            rebuildTextures = true;
        }
    }
    
    /// <summary>
    /// Copies eight body parameters, seven floats and one colour, under identical names from
    /// bodyMaterial. After a frame in which this runs, this material's Body* values equal the
    /// body's, unless a later change is made to either material.
    /// </summary>
    public virtual void CheckBody()
    {
        // Each value is written only when it differs. Example: if BodyHue is 0.7 on bodyMaterial
        // and 0.2 here, it becomes 0.7 and the flag is set; if both are 0.7, nothing is written
        // and no rebuild is requested by this line.
        if (thisMaterial.GetProceduralFloat("BodyHue") != bodyMaterial.GetProceduralFloat("BodyHue"))
        {
            thisMaterial.SetProceduralFloat("BodyHue", bodyMaterial.GetProceduralFloat("BodyHue"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodySaturation") != bodyMaterial.GetProceduralFloat("BodySaturation"))
        {
            thisMaterial.SetProceduralFloat("BodySaturation", bodyMaterial.GetProceduralFloat("BodySaturation"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodyLightness") != bodyMaterial.GetProceduralFloat("BodyLightness"))
        {
            thisMaterial.SetProceduralFloat("BodyLightness", bodyMaterial.GetProceduralFloat("BodyLightness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodyContrast") != bodyMaterial.GetProceduralFloat("BodyContrast"))
        {
            thisMaterial.SetProceduralFloat("BodyContrast", bodyMaterial.GetProceduralFloat("BodyContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodyOverlayAO") != bodyMaterial.GetProceduralFloat("BodyOverlayAO"))
        {
            thisMaterial.SetProceduralFloat("BodyOverlayAO", bodyMaterial.GetProceduralFloat("BodyOverlayAO"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodyOverlayBlend") != bodyMaterial.GetProceduralFloat("BodyOverlayBlend"))
        {
            thisMaterial.SetProceduralFloat("BodyOverlayBlend", bodyMaterial.GetProceduralFloat("BodyOverlayBlend"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("BodyRoughnessShift") != bodyMaterial.GetProceduralFloat("BodyRoughnessShift"))
        {
            thisMaterial.SetProceduralFloat("BodyRoughnessShift", bodyMaterial.GetProceduralFloat("BodyRoughnessShift"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("BodyOverlayColor") != bodyMaterial.GetProceduralColor("BodyOverlayColor"))
        {
            thisMaterial.SetProceduralColor("BodyOverlayColor", bodyMaterial.GetProceduralColor("BodyOverlayColor"));
            rebuildTextures = true;
        }
    }
    
    /// <summary>
    /// Copies the eight Underside* parameters, seven floats and one colour, under identical names
    /// from bodyMaterial, each only when it differs.
    /// </summary>
    public virtual void CheckUnderside()
    {
        if (thisMaterial.GetProceduralFloat("UndersideHue") != bodyMaterial.GetProceduralFloat("UndersideHue"))
        {
            thisMaterial.SetProceduralFloat("UndersideHue", bodyMaterial.GetProceduralFloat("UndersideHue"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideSaturation") != bodyMaterial.GetProceduralFloat("UndersideSaturation"))
        {
            thisMaterial.SetProceduralFloat("UndersideSaturation", bodyMaterial.GetProceduralFloat("UndersideSaturation"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideLightness") != bodyMaterial.GetProceduralFloat("UndersideLightness"))
        {
            thisMaterial.SetProceduralFloat("UndersideLightness", bodyMaterial.GetProceduralFloat("UndersideLightness"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideContrast") != bodyMaterial.GetProceduralFloat("UndersideContrast"))
        {
            thisMaterial.SetProceduralFloat("UndersideContrast", bodyMaterial.GetProceduralFloat("UndersideContrast"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideOverlayAO") != bodyMaterial.GetProceduralFloat("UndersideOverlayAO"))
        {
            thisMaterial.SetProceduralFloat("UndersideOverlayAO", bodyMaterial.GetProceduralFloat("UndersideOverlayAO"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideOverlayBlend") != bodyMaterial.GetProceduralFloat("UndersideOverlayBlend"))
        {
            thisMaterial.SetProceduralFloat("UndersideOverlayBlend", bodyMaterial.GetProceduralFloat("UndersideOverlayBlend"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralFloat("UndersideRoughnessShift") != bodyMaterial.GetProceduralFloat("UndersideRoughnessShift"))
        {
            thisMaterial.SetProceduralFloat("UndersideRoughnessShift", bodyMaterial.GetProceduralFloat("UndersideRoughnessShift"));
            rebuildTextures = true;
        }
        if (thisMaterial.GetProceduralColor("UndersideOverlayColor") != bodyMaterial.GetProceduralColor("UndersideOverlayColor"))
        {
            thisMaterial.SetProceduralColor("UndersideOverlayColor", bodyMaterial.GetProceduralColor("UndersideOverlayColor"));
            rebuildTextures = true;
        }
    }
    
    /// <summary>
    /// Copies twenty-one dirt, grunge and SFX parameters under identical names from bodyMaterial,
    /// each only when it differs. Its list matches the one the fin material copies, so both parts
    /// follow the same body settings when their toggles are on.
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
        // Colours are compared and set through the colour calls, apart from the float ones that
        // make up the rest of this group.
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
    /// Runs after every Update of the frame, so all changes from the five Check methods are
    /// gathered first. Example: if CheckBody changed BodyHue and CheckSFX changed SFXSnow, the
    /// textures are regenerated once, not twice.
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
        // The flag is cleared only after the rebuild is requested, so each frame with changes
        // leads to exactly one call here and a frame without changes leads to none.
        thisMaterial.RebuildTextures();
        rebuildTextures = false;
    }
    
    public virtual void Main()
    {
    }
}
