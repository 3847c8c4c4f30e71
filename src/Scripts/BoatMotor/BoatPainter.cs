/*
 * Recolours a boat's materials from a palette and tracks which colours are unlocked and which one
 * is selected. Both are persisted in PlayerPrefs under keys prefixed by boatIndex, so each boat
 * keeps separate data. Start loads saved data and paints the saved colour, but only when a
 * GameRunCtrl exists. Selecting or unlocking a colour saves immediately.
 */
using UnityEngine;

public class BoatPainter : MonoBehaviour {
    public MeshRenderer[] boatRenders;
    public int boatIndex;
    public Color[] boatColors;
    public Texture[] boatTexture;
    /// <summary>
    /// Flags already true in the inspector stay unlocked regardless of saved data.
    /// </summary>
    public bool[] boatColorsUnlockFlag;
    public int[] boatColorsUnlockCost;
    public int currentColorIndex = 0;
    public void Init(){
        LoadBoatData();
    }
	// Use this for initialization
	void Start () {
        if (GameRunCtrl.GetSingle() != null)
        {
            Init();
            Paint(currentColorIndex);
        }
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    [ContextMenu("GetChildMeshRender")]
    public void GetChildMeshRender() 
    {
        boatRenders = gameObject.GetComponentsInChildren<MeshRenderer>();
	}

    /// <summary>
    /// Indices outside boatColors are ignored, so nothing is changed or saved for them.
    /// </summary>
    public void Paint(int colorIndex)
    {
        if (colorIndex >= boatColors.Length||colorIndex <=-1)
        {
            return;
        }
        // The stored index is clamped to the unlock-flag array, not the colour array, so both
        // arrays need matching lengths for the two to agree.
        SetBoatColorIndex(colorIndex);
        for (int i = 0; i < boatRenders.Length;i++)
        {
            for (int j = 0; j < boatRenders[i].sharedMaterials.Length; j++)
            {
                // sharedMaterials edits the material assets themselves, so every object using them
                // changes colour too.
                boatRenders[i].sharedMaterials[j].SetColor("_MainColor", boatColors[colorIndex]);
                // A texture is set only when one exists for this index; otherwise the previous
                // texture stays.
                if(boatTexture.Length>colorIndex)
                {
                    boatRenders[i].sharedMaterials[j].SetTexture("_MainTex", boatTexture[colorIndex]);
               }
            }
            break;
        }
        
    }
    [ContextMenu("NextPaint")]
    public void NextPaint()
    {
        // Cycles with wrap-around: with 3 colours and current index 2, the next is 0. It fails
        // with an empty palette.
        Paint((currentColorIndex + 1) % boatColors.Length);
    }
    [ContextMenu("LoadBoatData")]
    public void LoadBoatData() 
    {
        int tempData = 0;
        for (int i = 0; i < boatColorsUnlockFlag.Length; i++)
        {
            tempData = PlayerPrefs.GetInt(boatIndex.ToString()+"boatColorsUnlockFlag"+i.ToString(), 0);
            // The saved value can only add unlocks; it never relocks a colour set true in the
            // inspector.
            boatColorsUnlockFlag[i] = boatColorsUnlockFlag[i] ? true : tempData > 0 ? true : false;
        }
        currentColorIndex = PlayerPrefs.GetInt(boatIndex.ToString() + "CurrentColorIndex", currentColorIndex);
    }
    [ContextMenu("SaveBoatData")]
    public void SaveBoatData()
    {
        int tempData=0;
        for (int i = 0; i < boatColorsUnlockFlag.Length; i++)
        {
            tempData = boatColorsUnlockFlag[i] ? 1 : 0;
            PlayerPrefs.SetInt(boatIndex.ToString() + "boatColorsUnlockFlag"+i.ToString(), tempData);
        }

        PlayerPrefs.SetInt(boatIndex.ToString() + "CurrentColorIndex", currentColorIndex);
    }
    public bool GetBoatColorUnlock(int colorIndex) 
    {
        // Out-of-range indices read the nearest end: asking for 10 with 4 flags returns flag 3.
        return boatColorsUnlockFlag[Mathf.Clamp(colorIndex, 0, boatColorsUnlockFlag.Length - 1)];
	}
    public void SetBoatColorUnlock(int colorIndex) 
    {
        boatColorsUnlockFlag[Mathf.Clamp(colorIndex, 0, boatColorsUnlockFlag.Length - 1)] = true;
        SaveBoatData();
	}
    public int GetBoatColorIndex()
    {
        return  Mathf.Clamp(currentColorIndex, 0, boatColorsUnlockFlag.Length - 1);
    }
    public void SetBoatColorIndex(int colorIndex)
    {
        currentColorIndex = Mathf.Clamp(colorIndex, 0, boatColorsUnlockFlag.Length - 1);
        SaveBoatData();
    }
}
