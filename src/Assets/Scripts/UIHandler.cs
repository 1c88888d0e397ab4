/*
 * Slides full-screen UI panels in and out by instantiating prefabs from a list and moving them
 * with iTween. A static instance lets any script call LoadElement, which slides the current panel
 * down, then brings in the prefab with the given name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour
{
    public List<GameObject> _lsUIElements;

    GameObject mgoCurrentObject;

    static UIHandler mUIHandler;

    void Start()
    {
        Invoke("LoadFirstElement", 0.1f);
        mUIHandler = this;
    }

    void LoadFirstElement()
    {
        mgoCurrentObject = Instantiate(_lsUIElements[0]) as GameObject;
        iTween.MoveTo(mgoCurrentObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutExpo, "time", 0.8f));
    }

    public static void LoadElement(string strElementName)
    {
        // Uses the instance stored in Start, so calls made before Start have no handler.
        mUIHandler.Load(strElementName);
    }

    void Load(string strElementName)
    {
        if (mgoCurrentObject != null)
        {
            // Destruction waits 0.5 s so the 0.4 s slide-down can finish.
            Destroy(mgoCurrentObject, 0.5f);
            iTween.MoveTo(mgoCurrentObject, iTween.Hash("y", -16, "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
            // Only direct children are checked, so nested buttons stay clickable while the panel
            // leaves.
            foreach (Transform Child in mgoCurrentObject.transform)
            {
                if (Child.gameObject.GetComponent<Button>() != null)
                    Child.gameObject.GetComponent<Button>().interactable = false;
            }
            mgoCurrentObject = null;
        }

        foreach (GameObject Obj in _lsUIElements)
        {
            // If no prefab has this name, no panel is shown.
            if (Obj.name == strElementName)
            {
                mgoCurrentObject = Instantiate(Obj) as GameObject;
                // The 0.4 s delay matches the old panel's slide-out.
                iTween.MoveTo(mgoCurrentObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutExpo, "delay", 0.4f, "time", 0.8f));
            }
        }
    }




}
