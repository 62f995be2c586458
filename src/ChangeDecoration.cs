/*
 * Cycles or sets the sprite of one decoration slot, keyed by this object's sibling index, and
 * stores the chosen index in GameManager, saving it to prefs after every change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeDecoration : MonoBehaviour
{
    public Sprite[] images;
    public Image image;

    public void ChangeImage()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick2);
        // The stored index plus one, wrapped at the end: with three sprites, a stored 2 gives 3,
        // which becomes 0.
        int index = GameManager.instance.GetDecorationData(this.transform.GetSiblingIndex()) + 1;
        if (index >= images.Length)
        {
            index = 0;
        }
        GameManager.instance.FlagDecorated();
        image.sprite = images[index];
        GameManager.instance.SetDecorationData(this.transform.GetSiblingIndex(), index);
        GameManager.instance.SaveDecorationToPrefs();
    }

    /// <summary>
    /// Sets a known index without sound; index must lie inside images.
    /// </summary>
    public void ChangeImage(int index)
    {
        GameManager.instance.FlagDecorated();
        GameManager.instance.SetDecorationData(this.transform.GetSiblingIndex(), index);
        image.sprite = images[index];
        GameManager.instance.SaveDecorationToPrefs();
    }
}
