/*
 * Keeps per-level best scores and stars in a static object that is loaded lazily from a JSON file
 * under the persistent data path on first access. Reads and updates call Load when nothing is
 * loaded, and Load falls back to empty arrays when the file is missing or unreadable. Save writes
 * the whole object back, creating the directory first if needed.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveManager
{
    public static int nOfLevels = 6;
    [System.Serializable]
    class SaveObject
    {
        public int[] scores = new int[SaveManager.nOfLevels];
        public int[] stars = new int[SaveManager.nOfLevels];
    }
    private static SaveObject save = null;
    private static string savePath = Application.persistentDataPath + "/scores.ser";

    //
    // Function to read score from save file.
    // Takes the level number (starting from 1)
    //
    public static string GetHighScore(int levelNr)
    {
        if(save == null) { Load(); }

        return save.scores[levelNr - 1].ToString();
    }

    public static string GetStars(int levelNr)
    {
        if(save == null) { Load(); }
        return save.stars[levelNr-1].ToString();
    }

    public static void UpdateScore(int levelNr, int score, int star)
    {
        Debug.Log(star);
        if(save == null){Load();}
        
        if(levelNr > nOfLevels || levelNr < 1){Debug.LogError(levelNr.ToString()+" is an invalid level number");}
        // Only a strictly higher score is stored and saved; the stars are replaced along with it,
        // even if fewer than before.
        if(save.scores[levelNr - 1] < score)
        {
            save.scores[levelNr-1] = score;
            save.stars[levelNr-1] = star;
            Save();
        }
    }

    public static void Save()
    {
        string json = JsonUtility.ToJson(save);

        if (!Directory.Exists(Application.persistentDataPath))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }
        File.WriteAllText(savePath, json);
    }

    public static void Load()
    {
        if (!File.Exists(savePath))
        {
            save = new SaveObject();
            return;
        }

        try
        {
            save = JsonUtility.FromJson<SaveObject>(File.ReadAllText(savePath));
        }
        catch
        {
            Debug.LogError("Unable to load save at: "+savePath);
        }

        // Still null here when the file parsed to nothing or reading failed during a first load.
        if (save == null)
        {
            save = new SaveObject();
        }
    }

    public static BinaryFormatter GetBinaryFormatter()
    {
        BinaryFormatter bf = new BinaryFormatter();
        return bf;
    }
}
