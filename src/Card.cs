/*
 * A grid tile that shows one sprite chosen by type, reports clicks with its grid coordinates, and
 * can blink a hint color. Start hooks the Trigger button to OnClicked, which forwards XCoordinate
 * and YCoordinate to the OnClick delegate, so OnClick must be set before the first click.
 * ActiveHint starts a coroutine that swaps the button colors every half second until DeactiveHint
 * clears the shared isHint flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public GameObject Body;
    public GameObject SelectedImage;
    public Sprite[] ImageArray;
    public GameObject CardImage;
    public Button Trigger;
    public int XCoordinate;
    public int YCoordinate;
    public Color hintColor;
    
    private Coroutine _co;
    private ColorBlock hintColors;
    private ColorBlock originalColors;
    private bool isHint;
    
    public Action<int, int> OnClick;

    private void Start()
    {
        if (Trigger != null)
        {
            Trigger.onClick.AddListener(OnClicked);
        }
        else
        {
            Debug.LogError("Cannot found button on card");
        }

        SetSelected(false);
        

        // The hint look has every state in hintColor; the button's original colors are kept so the
        // blink can restore them.
        hintColors.pressedColor = hintColor;
        hintColors.highlightedColor = hintColor;
        hintColors.normalColor = hintColor;
        hintColors.colorMultiplier = 1f;
        originalColors = gameObject.GetComponent<Button>().colors;
        isHint = false;
    }

    #region Public Func

    public void SetType(int type)
    {
        // Types are 1-based: type 1 shows ImageArray[0], so type must run from 1 to the array
        // length.
        CardImage.GetComponent<Image>().sprite = ImageArray[type - 1];
    }

    public void SetImage()
    {
    }

    public void SetSelected(bool active)
    {
        SelectedImage.SetActive(active);
    }

    public void Show()
    {
        Body.SetActive(true);
    }

    public void Hide()
    {
        Body.SetActive(false);
    }

    public void OnClicked()
    {
        OnClick.Invoke(XCoordinate, YCoordinate);
    }

    public void ActiveHint()
    {
        isHint = true;
        _co = StartCoroutine(ChangeColor());
    }
    public void DeactiveHint()
    {
        isHint = false;
    }

    #endregion

    private IEnumerator ChangeColor()
    {
        // The do-while gives at least one full blink; after isHint is cleared, the current cycle
        // still finishes on the original colors, so up to one second can pass before the blinking
        // stops.
        do
        {
            gameObject.GetComponent<Button>().colors = hintColors;
            yield return new WaitForSeconds(0.5f);
            gameObject.GetComponent<Button>().colors = originalColors;
            yield return new WaitForSeconds(0.5f);
        } while (isHint);
    }
}
