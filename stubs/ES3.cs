// Replacement for Easy Save 3 (ES3): each file ("auto", "back") is one JSON object of keys in the
// save folder, the working directory of the run, written on every Save, so a later run goes on
// from it. Values are written and read with Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

public static class ES3
{
    static JObject read(string filePath)
    {
        return File.Exists(filePath) ? JObject.Parse(File.ReadAllText(filePath)) : new JObject();
    }

    public static void Save<T>(string key, T value, string filePath)
    {
        JObject data = read(filePath);
        data[key] = JToken.FromObject(value);
        File.WriteAllText(filePath, data.ToString());
    }

    /// <summary>
    /// Throws for a key that is not there, as Easy Save does.
    /// </summary>
    public static T Load<T>(string key, string filePath)
    {
        if (!read(filePath).TryGetValue(key, out JToken token))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\"");
        }
        return token.ToObject<T>();
    }

    public static bool KeyExists(string key, string filePath)
    {
        return read(filePath).ContainsKey(key);
    }

    public static void DeleteFile(string filePath)
    {
        File.Delete(filePath);
    }

    /// <summary>
    /// Copies the file aside; RestoreBackup copies that copy back.
    /// </summary>
    public static void CreateBackup(string filePath)
    {
        if (File.Exists(filePath))
        {
            File.Copy(filePath, filePath + ".bac", true);
        }
    }

    public static void RestoreBackup(string filePath)
    {
        if (File.Exists(filePath + ".bac"))
        {
            File.Copy(filePath + ".bac", filePath, true);
        }
    }
}
