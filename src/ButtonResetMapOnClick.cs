/*
 * Forwards a pointer click to GameManager.ResetMap, with no sound and no scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonResetMapOnClick : MonoBehaviour, IPointerClickHandler 
{
    public void OnPointerClick(PointerEventData eventData)
    {
        GameManager.instance.ResetMap();
    }
}
