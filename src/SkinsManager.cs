/*
 * Loads the skin catalogue once on Awake from the Skins text resource and answers lookups by id,
 * including the currently chosen skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class SkinsManager : Singleton<SkinsManager>
{
    List<SkinData> skins = new List<SkinData>();
	const string pathToIniFile = "Skins";

	private void Awake()
	{
	    LoadSkins();
	}

    public SkinData GetSkinData(int skinId)
    {
        // Returns null when no skin has that id.
        return skins.Find(x => x.id == skinId);
    }
    public SkinData GetCurrentSkinData()
    {
        return skins.Find(x => x.id == UserPreferences.instance.playerData.skins.ChoosenSkin);
    }

    public List<SkinData> GetAllSkinsData()
    {
        return new List<SkinData>(skins);
    }

    public int GetAllSkinsCount()
    {
        return skins.Count;
    }

    private void LoadSkins()
    {
        TextAsset iniFile = Resources.Load<TextAsset>(pathToIniFile);
        INIParser parser = new INIParser();
        parser.Open(iniFile);

        // Sections are read as skin_1, skin_2 and so on until the first missing one, so with
        // skin_1, skin_2 and skin_4 only two skins load.
        int skinIndex = 1;
        while (true)
        {
            string sectionName = "skin_" + skinIndex;
            if (!parser.IsSectionExists(sectionName))
            { 
                break;  
            }

            int id = parser.ReadValue(sectionName, "id", 0);
            string skinId = parser.ReadValue(sectionName, "skin_id", "");
            // The name is localized once here, so the stored string does not follow a later
            // language change.
            string name = LanguageController.instance.GetString(parser.ReadValue(sectionName, "name", ""));
            int price = parser.ReadValue(sectionName, "price", 0);


            SkinData skinData = new SkinData(id, skinId, name, price);
            skins.Add(skinData);
            skinIndex++;
        }

        parser.Close();
    }
}
