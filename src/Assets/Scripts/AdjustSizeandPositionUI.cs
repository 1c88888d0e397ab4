using UnityEngine;
using UnityEngine.UI;

public class AdjustSizeandPositionUI : MonoBehaviour
{
    /// <summary>
    /// Adjust the Size in X Axis for the Scale of the UI Object
    /// </summary>
    public bool _bAdjustSizeAccordingToScreenOnlyInX;
    /// <summary>
    /// Ajusts the Size of the Scale of the UI Object
    /// </summary>
    public bool _bAdjustSizeAccordingToScreen;
    /// <summary>
    /// Adjusts the Position of the UI Object
    /// </summary>
    public bool _bAdjustPositionAccordingToScreen;
    private Vector3 mvScale;
    private Vector3 mvPosition;

    

    private float mfDefaultRatio;
    private float mfCurrentScreenRatio;
    private Vector3 mvObjPos;
    private Vector3 mvObjScale;

    private float mfResolutionFactor;

    /// <summary>
    /// Runs once, so later screen size changes are not applied.
    /// </summary>
    void Start()
    {
        mfDefaultRatio = 3f / 4f;
        // The float cast avoids integer division, so 1920x1080 gives 1.778, not 1.
        mfCurrentScreenRatio = (float)Screen.width / Screen.height;

        // Factor relative to 4:3, e.g. 1.778 / 0.75 ≈ 2.37; a 4:3 screen leaves the object
        // unchanged.
        mfResolutionFactor = mfCurrentScreenRatio / mfDefaultRatio;

        mvObjPos = gameObject.transform.position;
        mvObjScale = gameObject.transform.localScale;

        if (_bAdjustSizeAccordingToScreenOnlyInX)
        {
            mvObjScale.x *= mfResolutionFactor;
            gameObject.transform.localScale = mvObjScale;
        }

        // With both size flags set, X is multiplied twice, by the factor squared.
        if (_bAdjustSizeAccordingToScreen)
        {

            mvObjScale.x *= mfResolutionFactor;
            mvObjScale.y *= mfResolutionFactor;

            gameObject.transform.localScale = mvObjScale;
        }

        if (_bAdjustPositionAccordingToScreen)
        {

            mvObjPos.x *= mfResolutionFactor;
            gameObject.transform.position = mvObjPos;
        }

    }
}
