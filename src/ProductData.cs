/*
 * Unity component for a product slot: showHaveProduct reveals the owned marker and sets isHave,
 * while a click plays the button sound by default and moves the focus sprite onto this slot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ProductData : MonoBehaviour
{
    public UISprite haveTexture;
    public UISprite itemTexture;
    public bool isHave = false;
    public int itemIndex;
    public UISprite uiFocus;
    public ProductData() {}

    virtual public void Start()
    {
    }

    virtual public void showHaveProduct()
    {
        // The marker is optional, but ownership is recorded either way.
        if (haveTexture)
            haveTexture.gameObject.SetActive(true);
        isHave = true;
    }

    virtual public void OnClick()
    {
        OnClick(true);
    }

    virtual public void OnClick(bool is_play_sound)
    {
        if (Debug.isDebugBuild)
            Debug.Log("ProductData OnClick");
        if (is_play_sound)
            ConstInstance.PlaySound((int)SoundIdx.Button);
        if (uiFocus)
        {
            // Match the slot's world position first, then shift one local unit left and one unit
            // up.
            uiFocus.gameObject.transform.position = gameObject.transform.position;
            Vector3 focusPosition = uiFocus.gameObject.transform.localPosition;
            focusPosition.x -= 1;
            uiFocus.gameObject.transform.localPosition = focusPosition;
            focusPosition = uiFocus.gameObject.transform.localPosition;
            focusPosition.y += 1;
            uiFocus.gameObject.transform.localPosition = focusPosition;
        }
    }
}
