/*
 * Implements ISaverLoader by XML-serialising a value of type T to the file at path and reading it
 * back, plus a reader for a serialised TextAsset under Resources. The load methods return false
 * and set the target to default when the file or asset is missing or the XML does not deserialise.
 */
using System.IO;
using System.Xml.Serialization;
using System;
using UnityEngine;

public class ResourcesSaverLoader : ISaverLoader
{

    private string path = string.Empty;

    public ResourcesSaverLoader(string path)
    {
        this.path = path;
    }

    public bool Save<T>(T source)
    {
        SaveClass<T>(path, source);
        // True is returned unconditionally; a write error surfaces as an exception from SaveClass
        // instead.
        return true;
    }

    public bool Load<T>(ref T source)
    {
        return LoadClass<T>(path, ref source);
    }

    public static void SaveClass<T>(string path, T Source)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // append false means each save replaces the whole file.
        bool append = false;
        using (StreamWriter sw = new StreamWriter(path, append, System.Text.Encoding.UTF8))
        {
            serializer.Serialize(sw, Source);
        }
    }

    public static bool LoadResources<T>(string path, ref T _source)
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        XmlSerializer serializer = new XmlSerializer(typeof(T));

        if (textAsset == null)
        {
            _source = default(T);
            return false;
        }

        using (StringReader textReader = new StringReader(textAsset.text))
        {
            try
            {
                _source = (T)serializer.Deserialize(textReader);
                return true;
            }
            catch (System.Exception)
            {
                _source = default(T);
                return false;
            }
        }
    }

    public static bool LoadClass<T>(string path, ref T source)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // A file that does not exist yet (first run) gives false, as a failed deserialisation does.
        if (!File.Exists(path))
        {
            source = default(T);
            return false;
        }
        // Opened read-only, so a load never creates or alters the file.
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            try
            {
                source = (T)serializer.Deserialize(stream);
                return true;
            }
            catch (Exception)
            {
                source = default(T);
                return false;
            }
        }
    }


}
