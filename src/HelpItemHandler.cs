/*
 * Fills one help entry from item_id. The name and description come from LevelData.Help_Item_String
 * for the build locale, with the name underlined by NGUI [u] markup. The icon comes from the
 * sprite name at the same index.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HelpItemHandler : MonoBehaviour {

    public int item_id;
    public UISprite item_icon;
    public UILabel item_name;
    public UILabel item_description;
    /// <summary>
    /// Six sprites, so item_id must be 0–5 here, and LevelData must hold a name/description pair at
    /// that same index.
    /// </summary>
    string[] Icon_Sprite_Name = new string[]{   "help_items_Sniper_Scope"
                                                ,"help_items_Energy_Drink"
                                                ,"help_items_Medical_Box"
                                                ,"help_items_Sand_Clock"
                                                ,"help_items_Helmet"
                                                ,"help_items_Military_Comms"};
	// Use this for initialization
	void Start () 
    {
        item_name.text = "[u]" + LevelData.Help_Item_String[(int)ConstInstance.buildLocal][item_id][0] + "[/u]";
        item_description.text = LevelData.Help_Item_String[(int)ConstInstance.buildLocal][item_id][1];
        item_icon.spriteName = Icon_Sprite_Name[item_id];
	}
	
}
