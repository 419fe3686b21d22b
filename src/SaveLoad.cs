using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Writes and reads a save record as an XML file under Application.persistentDataPath.
/// </summary>
public class SaveLoad
{
    public void Save<T>(string fileName, T record)
    {
        using (StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, fileName)))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, record);
        }
    }

    /// <summary>
    /// Returns null when there is no such file yet.
    /// </summary>
    public T Load<T>(string fileName) where T : class
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (!File.Exists(path))
            return null;
        using (StreamReader reader = new StreamReader(path))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}

/// <summary>
/// Saves the money record, which is kept in its own file (savem.xml).
/// </summary>
public class SaveLoadMoney : SaveLoad
{
}

/// <summary>
/// What save.xml keeps.
/// </summary>
public class Record
{
    // Far enough back that the first chest pays.
    public System.DateTime LastReward = System.DateTime.MinValue;
    public bool tutorial_finished;
    public bool usedFBShare;
    public List<bool> EnabledHatList = new List<bool>();
    // -1 means no hat is worn.
    public int HatIndex = -1;
    public int recordScore;
}

/// <summary>
/// What savem.xml keeps.
/// </summary>
public class MoneyRecord
{
    public int myMoney;
}
