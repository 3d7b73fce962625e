/*
 * Switches the player's trail skin by activating one child effect from an array and controls the
 * length of its TrailRenderer. The static mInstance is set to the last instance whose Awake ran.
 * TrailShowTrail and TrailHideTrail pair up around a one-second coroutine that restores the trail
 * length, and both use the currently selected skin index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkinManage : MonoBehaviour
{
    public GameObject[] EffectGameObject;

    public static PlayerSkinManage mInstance;
    private void Awake()
    {
        mInstance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        ChangePlayerSkin(GameDataManage.GetCurrentSelectSkin());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every effect is turned off before the chosen one is turned on, so only one skin is active.
    /// The index must be within the EffectGameObject array.
    /// </summary>
    public void ChangePlayerSkin(int index)
    {
        for (int t = 0; t < EffectGameObject.Length; t++)
        {
            EffectGameObject[t].gameObject.SetActive(false);
        }
        EffectGameObject[index].gameObject.SetActive(true);
        EffectGameObject[index].GetComponent<TrailRenderer>().time = 2.5f;
    }


    public void TrailShowTrail()
    {
        int index = GameDataManage.GetCurrentSelectSkin();
        // A trail time of 0 makes the trail draw nothing. DelayShowTrail restores 2.5 seconds
        // after one second, so positions from the first second are not drawn.
        EffectGameObject[index].GetComponent<TrailRenderer>().time = 0;
        EffectGameObject[index].GetComponent<TrailRenderer>().enabled = true;

        StartCoroutine("DelayShowTrail");
    }

    IEnumerator DelayShowTrail()
    {
        yield return new WaitForSeconds(1.0f);
        int index = GameDataManage.GetCurrentSelectSkin();
        EffectGameObject[index].GetComponent<TrailRenderer>().enabled = true;
        EffectGameObject[index].GetComponent<TrailRenderer>().time = 2.5f;
    }

    public void TrailHideTrail()
    {
        // Stopping the coroutine by name cancels a pending restore, so a hide within one second of
        // a show is not undone.
        StopCoroutine("DelayShowTrail");
        int index = GameDataManage.GetCurrentSelectSkin();
        EffectGameObject[index].GetComponent<TrailRenderer>().time = 0;
        EffectGameObject[index].GetComponent<TrailRenderer>().enabled = false;
    }
}
