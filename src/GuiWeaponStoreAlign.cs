/*
 * Sizes a horizontal strip of weapon buttons and slides it to a chosen weapon each time it is
 * enabled. The strip scrolls either to the last opened weapon or to the first one not yet opened.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

public class GuiWeaponStoreAlign : MonoBehaviour {

    public float AnimationTime = 2f;
    public float Delay = 1f;
    public bool PlayAnimation = true;

    public bool LastOpenedAnimation = false;

    private RectTransform rectTransform;
    private GridLayoutGroup layout;
    private List<GuiPurchaseWeaponButton> weaponPurchases;

    void Awake()
    {
        this.rectTransform = this.transform as RectTransform;
        this.layout = this.GetComponent<GridLayoutGroup>();
        this.weaponPurchases = this.GetComponentsInChildren<GuiPurchaseWeaponButton>(false).ToList();

        // The width is one grid cell per active button, so 6 buttons with 300-wide cells give
        // 1800.
        this.rectTransform.sizeDelta = new Vector2(this.weaponPurchases.Count * this.layout.cellSize.x, this.rectTransform.sizeDelta.y); 
    }

    void OnEnable()
    {
        // Stopping the running coroutine means enabling the strip again restarts the slide from
        // zero.
        this.StopAllCoroutines();
        if (this.PlayAnimation)
        {
            this.StartCoroutine(this.AnimateOpenLastOpened());
        }
    }

    private IEnumerator AnimateOpenLastOpened()
    {
        this.rectTransform.anchoredPosition = Vector2.zero;

        // let all finish
        yield return new WaitForSeconds(this.Delay);

        // Without LastOpenedAnimation, the strip needs at least one unopened weapon. With it, it
        // needs at least one opened weapon.
        var lastOpened = this.LastOpenedAnimation ? this.weaponPurchases.Last(x => Singleton<Altevel.AlienMassacreStore.Store>.Instance.IsWeaponOpened(x.Weapon)) : this.weaponPurchases.First(x => !Singleton<Altevel.AlienMassacreStore.Store>.Instance.IsWeaponOpened(x.Weapon));
        var index = this.weaponPurchases.FindIndex(x => x.Weapon == lastOpened.Weapon);

        // Moving left by index cells brings that button to the start. Index 2 with 300-wide cells
        // gives -600.
        Vector3 targetPos = new Vector3(-index * this.layout.cellSize.x, 0, 0);
        var startTime = Time.time;

        while (Time.time - startTime < this.AnimationTime)
        {
            this.rectTransform.anchoredPosition = Vector2.Lerp(Vector2.zero, targetPos, (Time.time - startTime) / this.AnimationTime);
            yield return null;
        }

        // After the loop, the strip is set exactly on the target, since the last lerp step stops
        // short of 1.
        this.rectTransform.anchoredPosition = targetPos;
    }
}
