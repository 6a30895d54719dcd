/*
 * Fades UI canvas groups in steps of 0.2 every 0.1 s. Fade lowers the menu group to transparent.
 * OnBecameVisible raises the mask group to opaque, holds it for two seconds, then fades it out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public CanvasGroup menuCanvasGroup;
    public CanvasGroup maskCanvasGroup;
    private IEnumerator FadeMenu()
    {
        // Example: from alpha 1 this takes five steps, about half a second.
        while (menuCanvasGroup.alpha > 0)
        {
            
            menuCanvasGroup.alpha = menuCanvasGroup.alpha - 0.2f;
            yield return new WaitForSeconds(0.1f);
        }
        StopCoroutine(FadeMenu());
    }


    public void Fade(){
        StartCoroutine(FadeMenu());

    }

    private IEnumerator VisibleMask()
    {
        while (maskCanvasGroup.alpha < 1)
        {
            
            maskCanvasGroup.alpha = maskCanvasGroup.alpha + 0.2f;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(2);

        while (maskCanvasGroup.alpha > 0)
        {
            
            maskCanvasGroup.alpha = maskCanvasGroup.alpha - 0.2f;
            yield return new WaitForSeconds(0.1f);
        }

        StopCoroutine(VisibleMask());
    }

    /// <summary>
    /// Unity also calls a method with this name when a renderer on this object becomes visible to a
    /// camera.
    /// </summary>
    public void OnBecameVisible()
    {
        StartCoroutine(VisibleMask());
    }
}
