/*
 * Provides a single global GameObject that carries an ActionNotice component. It is created lazily
 * on the first read of ins and recreated if it is destroyed.
 */
using UnityEngine;

public class GameGlobalUpdater : MonoBehaviour {

    private static GameGlobalUpdater mIns = null;

    public static GameGlobalUpdater ins
    {
        get
		{
            if (mIns == null)
            {
                GameObject go = new GameObject("GameGlobalUpdater");
                mIns = go.AddComponent<GameGlobalUpdater>();
                // Init runs only for the instance created here.
                mIns.Init();
            }
            return mIns;
        }
    }

    void OnDestroy()
	{
        // The check clears the reference only for the live instance, so the next read of ins
        // builds a fresh object.
        if (mIns == this)
            mIns = null;
    }

	private ActionNotice mGameEvent = null;
    private void Init()
	{
        // The null check keeps repeated Init calls from adding a second ActionNotice.
        if (mGameEvent == null)
            mGameEvent = gameObject.AddComponent<ActionNotice>();
    }
}
