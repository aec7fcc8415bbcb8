/*
 * Shows only the child GuiAmSkin that matches the selected skin. Start hides all the others, and
 * each selection change swaps which one is visible.
 */
using System.Collections.Generic;
using System.Linq;
using Altevel;
using UnityEngine;

public class GuiBigCharacterGroupController : MonoBehaviour
{
    List<GuiAmSkin> skins;
    GuiAmSkin curSkin;

    private void Awake()
    {
        skins = GetComponentsInChildren<GuiAmSkin>(true).ToList();
        // A placeholder, so that a selection change arriving before Start has a skin to hide. Both
        // the handler and Start use First, which throws when no child matches the type.
        curSkin = skins[0];
        Singleton<Altevel.SkinSelection>.Instance.SelectedChanged += OnSelectedChanged;
    }
    
    private void OnSelectedChanged(Altevel.ESkinType eSkinType)
    {
        GuiAmSkin skin = skins.First(x => x.SkinType == eSkinType);
        curSkin.gameObject.SetActive(false);
        skin.gameObject.SetActive(true);
        curSkin = skin;
    }

    void Start ()
    {
        foreach (var item in skins)
        {
            item.gameObject.SetActive(false);
        }
        curSkin = skins.First(x => x.SkinType == Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);
        curSkin.gameObject.SetActive(true);
    }
}
