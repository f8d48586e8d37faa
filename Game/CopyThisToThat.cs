/*
 * Copies Substance procedural-material inputs from one material to another by name prefix. A list
 * of rows drives it, each row naming a source material, a source prefix, a target material and a
 * target prefix. AddAction appends a row pre-filled from the row above, and DeleteAction removes a
 * row by index. CopySettings runs CopyThisToThat for each row that has both materials, then
 * StartRebuildingTextures stops any queued rebuilds and rebuilds each target that is not already
 * processing, so the copied values reach the textures.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Actions
{
    public Action[] action;
}

[System.Serializable]
public class Action
{
    public ProceduralMaterial sourceMaterial;
    public string sourceName;
    public ProceduralMaterial targetMaterial;
    public string targetName;
}

[System.Serializable]
public class v1_CopyThisToThat : MonoBehaviour {
    public List<Action> actions = new List<Action>();

    public void AddAction()
    {
        // Rows are appended at the end, so rowNumber is the new row's index; the first row starts
        // blank and each later row copies all four fields of the row above it.
        int rowNumber = actions.Count;
        actions.Add(null);
        actions[rowNumber] = new Action();

        if (rowNumber > 0)
        {
            actions[rowNumber].sourceMaterial = actions[rowNumber-1].sourceMaterial;
            actions[rowNumber].sourceName = actions[rowNumber-1].sourceName;
            actions[rowNumber].targetMaterial = actions[rowNumber-1].targetMaterial;
            actions[rowNumber].targetName = actions[rowNumber-1].targetName;
        }
    }

    public void DeleteAction(int rowNumber)
    {
        print("Delete: " + rowNumber);
        // An index outside 0..Count-1 makes RemoveAt throw ArgumentOutOfRangeException.
        actions.RemoveAt(rowNumber);
    }
	
    public void CopySettings()
    {
        for (int i = 0; i < actions.Count; i++)
        {
            // Rows missing either material are skipped without a log, and the textures are still
            // rebuilt afterwards.
            if (actions[i].sourceMaterial != null && actions[i].targetMaterial != null)
                CopyThisToThat(actions[i].sourceMaterial,actions[i].targetMaterial,actions[i].sourceName,actions[i].targetName);
        }

        StartRebuildingTextures();
    }

    public void CopyThisToThat(ProceduralMaterial sourceMaterial, ProceduralMaterial targetMaterial, string sourceName, string targetName)
    {
        // CLEANUP SOURCE AND TARGET NAME INPUT
        string sourceNameTrimmed = sourceName + "_";
        // The underscore makes the prefix match only a whole name part: with sourceName "Rock" the
        // prefix "Rock_" matches "Rock_Color" but not "Rocky_Color".
        string targetNameTrimmed = targetName + "_";

        int numberOfChangedValues = 0;

        // LIST ALL EXPOSED MATERIAL PROPERTIES
        ProceduralPropertyDescription[] sourceExposedProperties = sourceMaterial.GetProceduralPropertyDescriptions();
        ProceduralPropertyDescription[] targetExposedProperties = targetMaterial.GetProceduralPropertyDescriptions();

        Debug.Log("Copying " + sourceName + " of " + sourceMaterial.name + " to " + targetName + " of " + targetMaterial.name);

        // FIND EXPOSET PARAMETER THAT MATCHES SOURCE NAME
        for ( int i = 0; i < sourceExposedProperties.Length; i++ )
        {
            ProceduralPropertyDescription sourceExposedProperty = sourceExposedProperties[i];

			// The length test keeps Substring from throwing on property names shorter than the
			// prefix.
			if (sourceExposedProperty.name.Length >= sourceNameTrimmed.Length && sourceNameTrimmed == sourceExposedProperty.name.Substring(0,sourceNameTrimmed.Length))
			{
				// valueName is whatever follows the prefix, so "Rock_Color" gives "Color", and
				// with targetName "Cliff" the target property sought is "Cliff_Color".
				string valueName = sourceExposedProperty.name.Substring(sourceNameTrimmed.Length, sourceExposedProperty.name.Length - sourceNameTrimmed.Length);

				string targetValueName = targetNameTrimmed + valueName;
			
				for ( int x = 0; x < targetExposedProperties.Length; x++ )
				{
					ProceduralPropertyDescription targetExposedProperty = targetExposedProperties[x];

					if (targetExposedProperty.name == targetValueName)
					{
						// A same-named target of a different type is logged and is neither copied
						// nor counted.
						if (targetExposedProperty.type != sourceExposedProperty.type)
							Debug.Log("Target and Source type do not match, skipping...");
						else
						{
							// At most one of these branches matches the type, and a type none of
							// them covers is still counted below.
							if (targetExposedProperty.type == ProceduralPropertyType.Boolean)
								targetMaterial.SetProceduralBoolean(targetExposedProperty.name,sourceMaterial.GetProceduralBoolean(sourceExposedProperty.name));
						
							if (targetExposedProperty.type == ProceduralPropertyType.Float)
								targetMaterial.SetProceduralFloat(targetExposedProperty.name,sourceMaterial.GetProceduralFloat(sourceExposedProperty.name));
						
							if (targetExposedProperty.type == ProceduralPropertyType.Vector2 || targetExposedProperty.type == ProceduralPropertyType.Vector3 || targetExposedProperty.type == ProceduralPropertyType.Vector4)
								targetMaterial.SetProceduralVector(targetExposedProperty.name,sourceMaterial.GetProceduralVector(sourceExposedProperty.name));
						
							if (targetExposedProperty.type == ProceduralPropertyType.Color3 || targetExposedProperty.type == ProceduralPropertyType.Color4)
								targetMaterial.SetProceduralColor(targetExposedProperty.name,sourceMaterial.GetProceduralColor(sourceExposedProperty.name));
						
							if (targetExposedProperty.type == ProceduralPropertyType.Enum)
								targetMaterial.SetProceduralEnum(targetExposedProperty.name,sourceMaterial.GetProceduralEnum(sourceExposedProperty.name));
						
							if (targetExposedProperty.type == ProceduralPropertyType.Texture)
								targetMaterial.SetProceduralTexture(targetExposedProperty.name,sourceMaterial.GetProceduralTexture(sourceExposedProperty.name));
						
							numberOfChangedValues += 1;
                            Debug.Log("Copied " + sourceExposedProperty.name + " (" + sourceExposedProperty.type + ") to " + targetExposedProperty.name + " (" + targetExposedProperty.type + ")");
                        }
                    }
                }
            }
        }

        Debug.Log("Copied " + numberOfChangedValues + " Fields");
        Debug.Log("-------------------------");
    }

    // START PROCESSING TEXTURES
    public void StartRebuildingTextures()
    {
        // StopRebuilds is static, so calling it once per row with a target has the same effect as
        // calling it once; with no targets nothing is stopped.
        for (var i = 0; i < actions.Count; i++)
        {
            if (actions[i].targetMaterial)
                ProceduralMaterial.StopRebuilds(); // Clear queue when starting new rebuild
        }

        for (var y = 0; y < actions.Count; y++)
        {
            if (actions[y].targetMaterial)
            {
                // A target that is still processing is left to finish rather than restarted.
                if (!actions[y].targetMaterial.isProcessing)
                    actions[y].targetMaterial.RebuildTextures();
            }
        }
    }

	void Main(){}
}
