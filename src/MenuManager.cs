/*
 * Fades a full-screen image to opaque, then loads the tutorial scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Image uiHelper;

    public void MoveToStartScene()
    {
        StartCoroutine(FadeToTutorial());
    }

    IEnumerator FadeToTutorial()
    {
        uiHelper.gameObject.SetActive(true);
        var t = 0f;

        while(uiHelper.color.a < 1)
        {
            // Alpha is t/100 and t grows by 50 per second, so alpha rises 0.5 per second and
            // reaches 1 after about 2 seconds; a further 0.4 seconds passes before loading.
            t += Time.deltaTime * 50;
            SetAlpha(t);
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        SceneManager.LoadScene("Tutorial_Scene");
    }

    private void SetAlpha(float amount)
    {
        var oldColor = uiHelper.color;
        var newColor = new Color(oldColor.r, oldColor.g, oldColor.b, amount / 100);
        uiHelper.color = newColor;
    }
}
