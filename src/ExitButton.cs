/*
 * Quits the application when the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitButton : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
           Application.Quit();
        });
    }

}
