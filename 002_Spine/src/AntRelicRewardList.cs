/*
 * Fills a fixed row of sprites with a dungeon's drop relics, taken from the first entry of
 * DicDungeon.dicData for id _n. Slot i shows relic i, slots past the list length are hidden, and
 * the grid is then laid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntRelicRewardList : MonoBehaviour, IUpdateDisplay
{
    public UISprite[] relicSprites;
    public UIGrid grid;
    public void UpdateDisplay(int _n)
    {
        List<int> dicRelics = DicDungeon.dicData[_n][0].dropRelics;

        for(int i = 0; i < relicSprites.Length; i++)
        {
            if(i < dicRelics.Count)
            {
                relicSprites[i].gameObject.SetActive(true);
                relicSprites[i].spriteName = IxvedexSpriteName.GetRelicSpriteName(dicRelics[i]);
            }
            else
            {
                relicSprites[i].gameObject.SetActive(false);
            }   
        }
        
        // Runs after every slot has been shown or hidden, so the layout reflects the new set of
        // active slots.
        grid.Reposition();
    }
}
