/*
 * Static helpers for binary and XML serialization, loading XML classes from Resources, building
 * paths into Unity's data folders, checking email addresses, converting between pixels and world
 * units for the main orthographic camera, and reading or writing PlayerPrefs. The file methods
 * build their paths through GetFolder and CombinePath and append the FileType name as the
 * extension. The XML loaders read through the same resolver-free reader settings. On a
 * deserialization failure they return an empty array or null instead of throwing.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Linq;

public class Help
{
    /// <summary>
    /// перевести объект в массив байт
    /// </summary>
    public static byte[] ObjectToByteArray(object obj)
    {
        // BinaryFormatter writes the whole object graph, so every type in it must be marked
        // serializable; ToArray copies the finished buffer out.
        var formatter = new BinaryFormatter();
        using (var ms = new MemoryStream())
        {
            formatter.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// перевести массив байт в объект
    /// </summary>
    public static object ByteArrayToObject(byte[] arrBytes)
    {
        using (var memStream = new MemoryStream())
        {
            var binForm = new BinaryFormatter();
            // Writing leaves the stream position at the end, so the Seek back to 0 is needed
            // before Deserialize can read the bytes.
            memStream.Write(arrBytes, 0, arrBytes.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            return binForm.Deserialize(memStream);
        }
    }

    public static void SaveList<T>(List<T> Source, string path, FileType Type = FileType.xml, FilePathType pathType = FilePathType.persistantDataPath)
    {
        // Lists are saved as T[], so a file written here is read back by LoadArray or LoadList.
        SaveArray<T>(Source.ToArray(), path, Type, pathType);
    }
    
    /// <summary>
    /// Сохраняем список в файл 
    /// <param name="Source">Сохраняемый массив</param>
    /// <param name="path">Путь к файлу для сохранения, которому добавляется формат файла</param>
    /// </summary>
    public static void SaveArray<T>(T[] Source, string path, FileType Type = FileType.xml, FilePathType pathType = FilePathType.persistantDataPath)
    {
        // For path "scores", FileType.xml and persistantDataPath this gives persistentDataPath +
        // "/scores.xml", because the extension is the enum member's name.
        path = CombinePath(GetFolder(pathType), path + "." + Type.ToString());

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T[]));
        // Append is false, so an existing file is overwritten; the writer encodes as UTF-8.
        bool IsAppend = false;

        using (StreamWriter streamWriter = new StreamWriter(path, IsAppend, Encoding.UTF8))
        {
            xmlSerializer.Serialize(streamWriter, Source);
        }
    }
    /// <summary>
    /// Сохраняем класс в файл
    /// </summary>
    public static void SaveClass<T>(T Source, string path, FileType Type = FileType.xml, FilePathType pathType = FilePathType.persistantDataPath)
    {
        path = CombinePath(GetFolder(pathType), path + "." + Type.ToString());

        Debug.Log("Save to " + path);

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        bool IsAppend = false;

        using (StreamWriter streamWriter = new StreamWriter(path, IsAppend, Encoding.UTF8))
        {
            xmlSerializer.Serialize(streamWriter, Source);
        }
    }

    public static List<T> LoadList<T>(string path, FileType Type = FileType.xml, FilePathType pathType = FilePathType.persistantDataPath)
    {
        return LoadArray<T>(path, Type, pathType).ToList();
    }

    /// <summary>
    /// Загружаем 
    /// </summary>
    public static T[] LoadArray<T>(string path, FileType Type = FileType.xml, FilePathType pathType = FilePathType.persistantDataPath)
    {
        T[] ReturnValue = new T[0];
        path = CombinePath(GetFolder(pathType), path + "." + Type.ToString());

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T[]));

        using (var reader = new FileStream(path, FileMode.OpenOrCreate)) // OpenOrCreate, unlike Create, does not overwrite contents.
        {
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(reader, SafeXmlSettings()))
                    ReturnValue = xmlSerializer.Deserialize(xmlReader) as T[];
            }
            catch (System.Exception)
            {
                // Any deserialization failure gives an empty array. This includes the empty file
                // just created for a missing path, so callers cannot tell a missing file from an
                // empty list.
                ReturnValue = new T[0];
            }
        }
        return ReturnValue;
    }

    /// <summary>
    /// Загружает класс из Resources с расширением .txt
    /// </summary>
    public static T LoadClassResources<T>(string path) where T : class
    {
        // Resources.Load takes a path under a Resources folder with no extension. A missing asset
        // makes the method return null, the default of a class type.
        TextAsset bindata = (TextAsset)Resources.Load(path);

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        if (bindata == null)
            return default(T);

        using (StringReader reader = new StringReader(bindata.text))
        {
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(reader, SafeXmlSettings()))
                    return xmlSerializer.Deserialize(xmlReader) as T;
            }
            catch (Exception)
            {
                // Malformed text also returns null, the same result as a missing asset.
                return null;
            }
        }
    }

    /// <summary>
    /// Загружаем класс
    /// </summary>
    public static T LoadClass<T>(string path, FileType Type = FileType.xml) where T : class
    {
        T ReturnValue = null;
        // There is no folder parameter here: reads come only from persistentDataPath, which is
        // SaveClass's default folder.
        path = CombinePath(GetFolder(FilePathType.persistantDataPath), path + "." + Type.ToString());

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        using (var reader = new FileStream(path, FileMode.OpenOrCreate))
        {
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(reader, SafeXmlSettings()))
                    ReturnValue = xmlSerializer.Deserialize(xmlReader) as T;
            }
            catch (System.Exception)
            {
                // A missing path is created as an empty file here, and like a parse error it makes
                // the method return null.
                ReturnValue = null;
            }
        }



        return ReturnValue;
    }

    /// <summary>
    /// Настройки чтения XML без внешних сущностей
    /// </summary>
    private static XmlReaderSettings SafeXmlSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        // With no resolver, the reader does not fetch external resources referenced by the XML.
        settings.XmlResolver = null;
        return settings;
    }

    /// <summary>
    /// Объединяет две строки
    /// </summary>
    public static string CombinePath(string a, string b)
    {
        // Separators are not trimmed, so "a/" and "b" give "a//b".
        return a + @"/" + b;
    }

    /// <summary>
    /// Вовзвращает путь к папке
    /// </summary>
    public static string GetFolder(FilePathType type)
    {
        switch (type)
        {
            // An unknown enum value gives an empty string, so CombinePath then produces a path
            // starting at "/".
            case FilePathType.dataPath: return Application.dataPath + "/Resources";
            case FilePathType.persistantDataPath: return Application.persistentDataPath;
            case FilePathType.streamingAssetsPath: return Application.streamingAssetsPath;
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Проверить email 
    /// </summary>
    public static bool IsValidEmailAddressByRegex(string mailAddress)
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\w-]+@([\w-]+\.)+[\w-]+");
        if (!string.IsNullOrEmpty(mailAddress) && regex.IsMatch(mailAddress))
        {
            return true;
        }
        return false;
    }
    
	/// <summary>
	/// Мировой размер скриншота под камеру 
	/// </summary>
	internal static Vector2 ScreenToWorld(Vector2 screenPos)
	{
		// The factor is world units per pixel: the visible world height (orthographicSize * 2)
		// divided by the camera's pixel height. With size 6.4 and 1280 pixels it is 0.01, so 100
		// pixels become 1 unit.
		var widthCamera = Camera.main.orthographicSize*2 / Camera.main.pixelHeight;
		return new Vector2(screenPos.x*widthCamera, screenPos.y*widthCamera);
	}
    /// <summary>
    /// Divides by the same factor, so 1 world unit is 100 pixels in that example. Both axes use the
    /// vertical factor.
    /// </summary>
    internal static Vector2 WorldToScreen(Vector2 screenPos)
	{
		var widthCamera = Camera.main.orthographicSize*2 / Camera.main.pixelHeight;
		return new Vector2(screenPos.x/widthCamera, screenPos.y/widthCamera);
	}

	/// <summary>
	/// Scalar versions of the two conversions, for lengths instead of points.
	/// </summary>
	internal static float ScreenToWorld(float value)
	{
		var widthCamera = Camera.main.orthographicSize*2 / Camera.main.pixelHeight;
		return value*widthCamera;
	}
	internal static float WorldToScreen(float value)
	{
		var widthCamera = Camera.main.orthographicSize*2 / Camera.main.pixelHeight;
        return value / widthCamera;
    }

    /// <summary>
    /// Отправить Player Pref на сохранение  в Float
    /// </summary>
    public static void SavePlayerPref(float value, string key)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// Загружаем Player Pref Float
    /// </summary>
    public static void LoadPlayerPref(ref float value, string key)
    {
        // On first use the caller's current value is stored as the default, so the ref argument
        // serves as both the default and the result.
        if (PlayerPrefs.HasKey(key))
        {
            value = PlayerPrefs.GetFloat(key);
        }
        else
        {
            SavePlayerPref(value, key);
        }
    }

    /// <summary>
    /// Отправить Player Pref на сохранение с boolean
    /// </summary>
    public static void SavePlayerPref(bool value, string key)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Загружаем Player Pref с  boolean
    /// </summary>
    public static void LoadPlayerPref(ref bool value, string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Bools are stored as ints; only 1 reads as true, and any other stored int reads as
            // false.
            value = PlayerPrefs.GetInt(key) == 1 ? true : false;
        }
        else
        {
            SavePlayerPref(value, key);
        }
    }

    /// <summary>
    /// Отправить Player Pref на сохранение в int
    /// </summary>
    public static void SavePlayerPref(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Загружаем Player Pref int
    /// </summary>
    public static void LoadPlayerPref(ref int value, string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            value = PlayerPrefs.GetInt(key);
        }
        else
        {
            SavePlayerPref(value, key);
        }
    }
}
