/*
 * Shows an integer value between properties.minimum and properties.maximum as the fill fraction of
 * a mask image. Setting FillAmount clamps the value into that range and updates the mask, and
 * reaching the maximum calls OnReachMaximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    private ProgressBarProperties properties;

    [Header("Mask")]
    [SerializeField]
    private Image mask;

    [Header("Fill")]
    [SerializeField]
    private Color backgroundColor;
    [SerializeField]
    private Image fill;
    [SerializeField]
    private int fillAmount;
    public int FillAmount
    {
        get { return fillAmount; }
        set { SetFillAmount(value); }
    }

    private void SetFillAmount(int amount)
    {
        fillAmount = amount;
        UpdateCurrentFill();
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnValidate()
    {
       fill.color = backgroundColor;
       UpdateCurrentFill();
    }

    public void OnReachMaximum()
    {

    }

    public void ResetValues()
    {
        // Only the field is reset here; the mask keeps its old fraction until the next set or
        // validate.
        fillAmount = properties.minimum;
    }

    private void UpdateCurrentFill()
    {
        CheckForLimits();

        float filled = fillAmount - properties.minimum;
        float range = properties.maximum - properties.minimum;
        // For example, minimum 0, maximum 10 and value 5 give 5/10, so the mask is half filled.
        mask.fillAmount = filled / range;
    }

    private void CheckForLimits()
    {
        if(fillAmount <= properties.minimum)
        {
            fillAmount = properties.minimum;
        }

        if (fillAmount >= properties.maximum)
        {
            fillAmount = properties.maximum;
            OnReachMaximum();
        }
    }
}
