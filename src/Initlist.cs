using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Loads the game's tables. Each table is Resources/NAME.json, one JSON array of row objects.
/// </summary>
public class Initlist
{
    /// <summary>
    /// Adds every row of table name to list.
    /// </summary>
    public void loaditem(string name, List<JsonData> list)
    {
        JsonData rows = JsonMapper.ToObject(Resources.Load<TextAsset>(name).text);
        for (int i = 0; i < rows.Count; i++)
        {
            list.Add(rows[i]);
        }
    }
}
