using UnityEngine;

public class Interactor : MonoBehaviour
{
    public delegate void InteractorCallBack(string strVal);

    private static Interactor mInteractor;

    public InteractorCallBack mInteractorCallBack;

    public float mfTimer;
    private float mfTime = 10;

    private byte[] mbyteCurrentScreenShot;

    private bool mbShowFullScreen;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mInteractor = this;
    }

    public static void CallStaticFun(string strMsg, InteractorCallBack interactorCallBack = null)
    {
        string strID = null;
        string strValue = null;
        var strMsgSplit = strMsg.Split(',');
        if (strMsgSplit.Length > 1)
            strID = strMsgSplit[1];
        if (strMsgSplit.Length > 2)
            strValue = strMsgSplit[2];

        Debug.Log("Msg " + strMsg + " ID = " + strID + " Value = " + strValue);
        mInteractor.mInteractorCallBack = interactorCallBack;

#if !UNITY_EDITOR
        if (strMsgSplit[0] == "Show Interestitial")
        {
            if (!mInteractor.mbShowFullScreen)
                return;

            mInteractor.mbShowFullScreen = false;
            mInteractor.mfTime = 0f;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                playerActivityContext.CallStatic("CallStaticFun", playerActivityContext, strMsgSplit[0],
                    strID, strValue);
            }
        }
#endif
    }

    void Update()
    {
        if (mfTime < mfTimer)
        {
            mfTime += Time.deltaTime;
        }
        else
        {
            mInteractor.mbShowFullScreen = true;
        }
    }


    public void InteractionCallback(string strVal)
    {
        Debug.Log("Got CallBack = " + strVal);
        if (mInteractorCallBack != null)
            mInteractorCallBack.Invoke(strVal);
    }
}
