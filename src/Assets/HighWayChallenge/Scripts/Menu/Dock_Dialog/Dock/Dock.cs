/*
 * Slides a UI panel in and out by name, keeping a flag of its state. OnToggle calls Show or Hide
 * based on that flag, and each forwards tweenName to UITween.
 */
using UnityEngine;

public class Dock : MonoBehaviour
{
    public string tweenName;

    public bool inShow = false;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnToggle()
    {
        if (inShow)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public void Show()
    {
        inShow = true;
        UITween.ShowTween(tweenName);
    }

    public void Hide()
    {
        inShow = false;
        UITween.HideTween(tweenName);
    }
}
