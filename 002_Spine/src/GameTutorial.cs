/*
 * Keeps tutorial progress and launches the step tutorials. A lazily created singleton holds a map
 * from step number to a completion value. Load and Save persist that map through PSaveKit, and
 * step components set entries through CompleteTutorialStep. PlayTutorial reuses or adds one
 * component per unfinished step on this object and calls its Play. Those components then poll
 * CanIplayTutorial and CanIplayTutorialContinue to decide when to start and when to proceed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameTutorial : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    // Static

    static GameTutorial mIns = null;

    /// <summary> 인스턴스 </summary>
    public static GameTutorial ins
    {
        get
        {
            // Unity's null comparison also treats a destroyed instance as null, so the getter
            // creates a fresh object in that case.
            if (mIns == null)
                Create();

            return mIns;
        }
    }


    /// <summary> 생성 </summary>
    public static GameTutorial Create()
    {
        if (mIns == null)
        {
            // The new GameObject holds this component, and the step components are later added to
            // the same object.
            var obj = new GameObject("GameTutorial");
            mIns = obj.AddComponent<GameTutorial>();
        }

        return mIns;
    }


    void OnDestroy()
    {
        // Only the current instance clears the static reference, so destroying a duplicate leaves
        // it intact.
        if (mIns == this)
            mIns = null;
    }

    /// <summary> 해당 튜토리얼이 완료했는지 체크한다. </summary>
    public bool IsComplete(int step)
    {
        // A missing key and a stored value of 0 or less both count as not complete.
        if (mTutorialStepInfo.ContainsKey(step) == false)
            return false;

        if (mTutorialStepInfo[step] <= 0)
            return false;

        return true;
    }

    /// <summary> 해당 튜토리얼을 완료처리 한다. </summary>
    public void CompleteTutorialStep(int step)
    {
        // Adds the key on first completion; calling again just sets it to 1 again, so duplicate
        // calls are harmless.
        if (mTutorialStepInfo.ContainsKey(step) == false)
            mTutorialStepInfo.Add(step, 0);

        mTutorialStepInfo[step] = 1;
    }

    bool IsCompleteStep(int step)
    {
        if (mTutorialStepInfo.ContainsKey(step) == false)
            return false;

        // For integer values this gives the same result as IsComplete: 1 or more means complete.
        if (mTutorialStepInfo[step] >= 1)
            return true;
        
        return false;
    }

    //----------------------------------------------------------------------------------
    // Prop

    Dictionary<int, int> mTutorialStepInfo = new Dictionary<int, int>();
    /// <summary>
    /// Saved and loaded (default 1) alongside the step map; none of the methods here read it.
    /// </summary>
    public int tutorialStep { set; get; }

    /// <summary> 튜토리얼을 시작할 수 있는지 검사한다. </summary>
    public bool CanIplayTutorial()
    {
        // Any one of these blocks a start: an active popup, anyUnitLiveEachSide false, no battle
        // playing, a single battle, lockStartTutorial held, or entries in the back-key close list.
        if (PPopupSystem.anyPopupActive)
            return false;

        if (GameManager.ins.anyUnitLiveEachSide == false)
            return false;

        if (GameManager.ins.isPlayingBattle == false)
            return false;

        if (GameManager.ins.isSingleBattle)
            return false;

        if (GameLock.ins.lockStartTutorial.isLock)
            return false;

        if (PBackKey.ins.mListOnClose.Count > 0)
            return false;


        return true;
    }


    /// <summary> 튜토리얼을 진행할수있는지 검사한다. </summary>
    public bool CanIplayTutorialContinue()
    {
        // Keeps only the popup, battle-playing and single-battle tests, so a running tutorial that
        // holds lockStartTutorial can still pass.
        if (PPopupSystem.anyPopupActive)
            return false;

        if (GameManager.ins.isPlayingBattle == false)
            return false;

        if (GameManager.ins.isSingleBattle)
            return false;

        return true;
    }


    public void PlayTutorial()
    {
        // Every unfinished step is armed, so several step components can wait at once; their own
        // triggers and the shared lockStartTutorial gate decide which one runs.
        if (IsCompleteStep(1) == false)
            GetTutorialStepPlayer1().Play();

        if (IsCompleteStep(2) == false)
            GetTutorialStepPlayer2().Play();

        if (IsCompleteStep(4) == false)
            GetTutorialStepPlayer4().Play();

        if (IsCompleteStep(5) == false)
            GetTutorialStepPlayer5().Play();

        if (IsCompleteStep(6) == false)
            GetTutorialStepPlayer6().Play();

        if (IsCompleteStep(7) == false)
            GetTutorialStepPlayer7().Play();

        if (IsCompleteStep(8) == false)
            GetTutorialStepPlayer8().Play();

        if (IsCompleteStep(9) == false)
            GetTutorialStepPlayer9().Play();

        if (IsCompleteStep(10) == false)
            GetTutorialStepPlayer10().Play();

        if (IsCompleteStep(11) == false)
            GetTutorialStepPlayer11().Play();

        if (IsCompleteStep(12) == false)
            GetTutorialStepPlayer12().Play();

        if (IsCompleteStep(13) == false)
            GetTutorialStepPlayer13().Play();

        if (IsCompleteStep(14) == false)
            GetTutorialStepPlayer14().Play();

        if (IsCompleteStep(15) == false)
            GetTutorialStepPlayer15().Play();

        if (IsCompleteStep(16) == false)
            GetTutorialStepPlayer16().Play();
    }

    public void Test_AllClear()
    {
        // Marks steps 1 through 100 complete (i + 1 for i from 0 to 99).
        for (var i = 0; i < 100; ++i)
            CompleteTutorialStep(i + 1);
    }
    #region Player

    GameTutoStep1 GetTutorialStepPlayer1()
    {
        // Reuses this object's existing component or adds one, so repeated calls return the same
        // instance until it destroys itself.
        var ret = gameObject.GetComponent<GameTutoStep1>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep1>();
        return ret;
    }

    GameTutoStep2 GetTutorialStepPlayer2()
    {
        var ret = gameObject.GetComponent<GameTutoStep2>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep2>();
        return ret;
    }

    GameTutoStep4 GetTutorialStepPlayer4()
    {
        var ret = gameObject.GetComponent<GameTutoStep4>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep4>();
        return ret;
    }

    GameTutoStep5 GetTutorialStepPlayer5()
    {
        var ret = gameObject.GetComponent<GameTutoStep5>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep5>();
        return ret;
    }

    GameTutoStep6 GetTutorialStepPlayer6()
    {
        var ret = gameObject.GetComponent<GameTutoStep6>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep6>();
        return ret;
    }

    GameTutoStep7 GetTutorialStepPlayer7()
    {
        var ret = gameObject.GetComponent<GameTutoStep7>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep7>();
        return ret;
    }

    GameTutoStep8 GetTutorialStepPlayer8()
    {
        var ret = gameObject.GetComponent<GameTutoStep8>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep8>();
        return ret;
    }

    GameTutoStep9 GetTutorialStepPlayer9()
    {
        var ret = gameObject.GetComponent<GameTutoStep9>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep9>();
        return ret;
    }

    GameTutoStep10 GetTutorialStepPlayer10()
    {
        var ret = gameObject.GetComponent<GameTutoStep10>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep10>();
        return ret;
    }

    GameTutoStep11 GetTutorialStepPlayer11()
    {
        var ret = gameObject.GetComponent<GameTutoStep11>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep11>();
        return ret;
    }

    GameTutoStep12 GetTutorialStepPlayer12()
    {
        var ret = gameObject.GetComponent<GameTutoStep12>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep12>();
        return ret;
    }

    GameTutoStep13 GetTutorialStepPlayer13()
    {
        var ret = gameObject.GetComponent<GameTutoStep13>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep13>();
        return ret;
    }

    GameTutoStep14 GetTutorialStepPlayer14()
    {
        var ret = gameObject.GetComponent<GameTutoStep14>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep14>();
        return ret;
    }

    GameTutoStep15 GetTutorialStepPlayer15()
    {
        var ret = gameObject.GetComponent<GameTutoStep15>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep15>();
        return ret;
    }

    GameTutoStep16 GetTutorialStepPlayer16()
    {
        var ret = gameObject.GetComponent<GameTutoStep16>();
        if (null == ret)
            ret = gameObject.AddComponent<GameTutoStep16>();
        return ret;
    }




    #endregion

    public void Load(PSaveKit _kit)
    {
        // Missing keys fall back to step 1 and an empty map; the loaded map replaces the current
        // one entirely.
        tutorialStep = _kit.GetInt("GAMETUTORIAL_STEP", 1);
        mTutorialStepInfo = _kit.GetObject("GAMETUTORIAL_STEP_INFO0", new Dictionary<int, int>());
    }

    public void Save(PSaveKit _kit)
    {
        // Uses the same keys as Load, and the two must match for progress to survive a save and
        // load.
        _kit.SetInt("GAMETUTORIAL_STEP", tutorialStep);
        _kit.SetObject("GAMETUTORIAL_STEP_INFO0", mTutorialStepInfo);
    }
}
