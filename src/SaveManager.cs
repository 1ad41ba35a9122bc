using System.IO;
using System.Xml.Serialization;
using UnityEngine;

//saves any serializable value in its own xml file per key in the persistent data folder
public static class SaveManager
{
    static string PathFor(string key)
    {
        return Path.Combine(Application.persistentDataPath, key + ".xml");
    }

    public static void SaveAnything(string key, object value)
    {
        XmlSerializer serializer = new XmlSerializer(value.GetType());
        using (FileStream stream = File.Create(PathFor(key)))
        {
            serializer.Serialize(stream, value);
        }
    }

    //gives default(T) when nothing was saved under the key
    public static T LoadGeneric<T>(string key)
    {
        if (!File.Exists(PathFor(key)))
        {
            return default(T);
        }
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (FileStream stream = File.OpenRead(PathFor(key)))
        {
            return (T)serializer.Deserialize(stream);
        }
    }
}
