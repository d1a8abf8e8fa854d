/*
 * Implements ISaverLoader with XML files like ResourcesSaverLoader, logging each save and load
 * through Response. Save writes type T to the path given at construction and always reports true;
 * Load reports whether the file deserialised, setting the target to default when it did not.
 */
using System.IO;
using System.Xml.Serialization;
using System;
using UnityEngine;

public class SaverLoader : ISaverLoader
{

    private string path = string.Empty;

    public SaverLoader(string path)
    {
        this.path = path;
    }

    private static Response response = new Response("<b><color=green>SaverLoader</color></b>.");

    public bool Save<T>(T source)
    {
        SaveClass<T>(path, source);
        return true;
    }

    public bool Load<T>(ref T source)
    {
        return LoadClass<T>(path, ref source);
    }

    public static void SaveClass<T>(string path, T Source)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        bool append = false;
        using (StreamWriter sw = new StreamWriter(path, append, System.Text.Encoding.UTF8))
        {
            response.Log(String.Format("SaveClass({0})", path));
            serializer.Serialize(sw, Source);
        }
    }

    public static T LoadResources<T>(string path)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        XmlSerializer serializer = new XmlSerializer(typeof(T));

        // A missing asset returns default without a log line.
        if (textAsset == null)
            return default(T);


        using (StringReader textReader = new StringReader(textAsset.text))
        {
            try
            {
                // As in LoadClass, success is logged before deserialising.
                response.Log(String.Format("LoadResources({0}) success", path));
                return (T)serializer.Deserialize(textReader);
            }
            catch (System.Exception)
            {
                response.Log(String.Format("LoadResources({0}) failed", path));
                return default(T);
            }
        }
    }

    public static bool LoadClass<T>(string path, ref T source)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // OpenOrCreate makes a missing file as an empty one, whose deserialisation throws, so a
        // first load returns false and leaves the empty file behind.
        using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate))
        {
            try
            {
                // The success line is logged before deserialising, so a failed load logs both it
                // and the failure line.
                response.Log(String.Format("LoadClass({0}) success", path));
                source = (T)serializer.Deserialize(stream);
                return true;
            }
            catch (Exception)
            {
                response.Log(String.Format("LoadClass({0}) failed", path));
                source = default(T);
                return false;
            }
        }
    }
}
