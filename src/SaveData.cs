/*
 * Serializable data classes that make up the save file. LoadingData gathers the placed blocks, the
 * level state and the lists of slot, ability and toggle data. Vector3Serializer stores positions
 * as three plain floats.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LoadingData {
    public DataBlock[] blocks;
    public LevelData levelData;
    public List<SlotData> slotData;
    public List<AbilityData> abilitiesData;
    public List<ToggleData> toggleData;
}

[System.Serializable]
public class LevelData {
    public int playerLevel;
    public int waveLevel;
    public int highScore;
    public int hp;
    public int ballsCount;
    public bool isShooting;
    public Vector3Serializer playerPos;
    public int gold;
    public int languageSelect;
    public bool soundSfxMusic;
    public LevelData () {

    }

}

[System.Serializable]
public class AbilityData {
    public int idIndex;
    public int level;

    public AbilityData (int id, int lvl) {
        idIndex = id;
        level = lvl;
    }

    /// <summary>
    /// Builds an entry for an ability type with level -1. SaveLoad uses it to seed abilities that
    /// are missing from a save.
    /// </summary>
    public AbilityData (AbilityType aType) {
        idIndex = (int) aType;
        level = -1;
    }
}

[System.Serializable]
public class DataBlock {
    public string title;
    public string blockIdTitle;
    public Vector3Serializer pos;
    public int hp;
    public int initialHp;
    public DataBlock () {
        title = "null";
        hp = 0;
        pos = new Vector3Serializer ();
    }
}

[System.Serializable]
public class Vector3Serializer {
    public float x;
    public float y;
    public float z;
    public Vector3Serializer () {
        x = 0;
        y = 0;
        z = 0;
    }
    public void Fill (Vector3 v3) {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    /// <summary>
    /// The getter returns a new Vector3 and the setter copies the components in, so changing a
    /// vector read from here does not change the stored data.
    /// </summary>
    public Vector3 V3 {
        get { return new Vector3 (x, y, z); }
        set { Fill (value); }
    }
}

[System.Serializable]
public class ToggleData {
    public string ID;
    public bool toggle;

    public ToggleData () {
        ID = "SetID";
        toggle = true;
    }

    /// <summary>
    /// Returns the saved toggle with this ID. If none exists, it creates one set to true and
    /// registers it, so later changes to the returned object are saved. Requires SaveLoad.Instance
    /// and its toggleData list to be initialised.
    /// </summary>
    public static ToggleData GetDataByName (string IDName) {
        ToggleData toggle = new ToggleData ();
        toggle.ID = IDName;
        toggle.toggle = true;
        if (!SaveLoad.Instance.loadingData.toggleData.Exists (item => item.ID == IDName)) {
            SaveLoad.Instance.loadingData.toggleData.Add (toggle);
            return toggle;
        }
        toggle = SaveLoad.Instance.loadingData.toggleData.Find (item => item.ID == IDName);
        return toggle;
    }
}
