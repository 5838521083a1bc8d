/*
 * Fills the pack tab with one ShopPackItem per pack. Each PackStruct is paired with the product at
 * the same index and given a title and description key chosen by that index. The grid is built
 * only when listPack and listProduct have the same length; otherwise it stays empty and the tab
 * never scrolls on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopPackControl : ShopGroupBase
{
    /// <summary>
    /// One reward line of a pack: what is given and how many.
    /// </summary>
    [System.Serializable]
    public struct PackItemStruct
    {
        public PackItemType type;
        public int num;
    }
    [System.Serializable]
    public struct PackStruct
    {
        /// <summary>
        /// Hidden in the inspector; Start gives each item its title and info keys from the index
        /// switch instead.
        /// </summary>
        [HideInInspector]
        public LanguageKey title;
        [HideInInspector]
        public LanguageKey info;
        public List<PackItemStruct> listItems;
    }

    public List<PackStruct> listPack;

    public GridView gridView;

    bool isInitialized = false;

    void Start ()
    {
        if(listPack.Count == listProduct.Count)
        {
            for (int i = 0; i < listPack.Count; i++)
            {
                var item = gridView.AddContent();
                var itemCom = item.GetComponent<ShopPackItem>();
                itemCom.productModule = listProduct[i];
                itemCom.pack = listPack[i];
                // The index picks the pack's text, so reordering listPack or listProduct means
                // changing this switch too. Indexes above 9 leave the item's title and info
                // unchanged.
                switch (i) {
                    case 0:
                        itemCom.title = LanguageKey.txt_legendary_pack;
                        itemCom.info = LanguageKey.txt_content_legendary;
                        break;
                    case 1:
                        itemCom.title = LanguageKey.title_king_pack;
                        itemCom.info = LanguageKey.msg_x10_pirate_king_terminaror;
                        break;
					case 2:
						itemCom.title = LanguageKey.title_battlecruiser_pack;
						itemCom.info = LanguageKey.msg_terminator_pirate_king_gold;
						break;
					case 3:
						itemCom.title = LanguageKey.title_milionaire_pack;
						itemCom.info = LanguageKey.msg_250000_gold;
						break;
					case 4:
						itemCom.title = LanguageKey.title_spaceship_pack;
						itemCom.info = LanguageKey.msg_unlocks_thunder_blade;
						break;
					case 5:
						itemCom.title = LanguageKey.title_supply_pack;
						itemCom.info = LanguageKey.msg_adds_b_hearts_shields;
						break;
					case 6:
						itemCom.title = LanguageKey.title_ultra_pack;
						itemCom.info = LanguageKey.msg_unlocks_phantom_assassin;
						break;
					case 7:
						itemCom.title = LanguageKey.title_lite_pack;
						itemCom.info = LanguageKey.msg_adds_b_hearts_gold;
						break;
					case 8:
						itemCom.title = LanguageKey.title_trial_pack;
						itemCom.info = LanguageKey.msg_add_trial;
						break;
					case 9:
						itemCom.title = LanguageKey.title_breaker_pack;
						itemCom.info = LanguageKey.msg_unlock_sound_breaker;
						break;
                }
            }
            // Set only on a successful build, so OnEnable does not scroll an empty grid.
            isInitialized = true;
        }

    }

    void OnEnable()
    {
        if(isInitialized)
        {
            gridView.ScrollToStart();
        }
    }


}
