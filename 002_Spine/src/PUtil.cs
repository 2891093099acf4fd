/*
 * Static helpers used across the game: 2D rotation, prefab loading and parenting, null-checked
 * delegate calls, DOTween cleanup, weighted and percentage random rolls, conversion between game
 * and UI camera space, and number, time and color formatting. The camera conversions need
 * PGameCam.ins and PUiCam.ins to exist, and the time helpers read PRealDate.Time as now.
 * PUtilExtension exposes GrabIndex and RotateTo as extension methods over the same code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PUtil
{
    /// <summary>
    /// Transform을 특정 방향으로 회전 (2d)
    /// </summary>
    /// <param name="_tn">회전할 Transform</param>
    /// <param name="_target">방향을 가리킬 대상</param>
    public static void RotateTo(Transform _tn, Vector3 _target)
    {
        // Angle2D gives the z rotation that points the local up axis from the world position
        // toward the target.
        float z = Angle2D(_tn.position, _target);
        _tn.rotation = Quaternion.Euler(0, 0, z);
    }

    /// <summary>
    /// 0,0을 기준으로 2d 각도
    /// </summary>
    public static float Angle2D(Vector2 vb)
    {
        Vector2 va = Vector2.zero;
        // Atan2 takes x before y, so the angle is measured from up; negating it and converting to
        // degrees gives (0,1) → 0 and (1,0) → -90, which turns up toward the right.
        return -Mathf.Atan2(vb.x - va.x, vb.y - va.y) * 57.29578f;
    }

    public static float Angle2D(Vector2 va, Vector2 vb)
    {
        return -Mathf.Atan2(vb.x - va.x, vb.y - va.y) * 57.29578f;
    }

    /// <summary>
    /// 리소스 로드 파일 경로는 Assets/Resources 이하로 확장자 제거한 부분 입력
    /// </summary>
    public static GameObject InstanceGameObject(string path)
    {
        GameObject o = (GameObject)Resources.Load(path);
        // A path that loads nothing leaves o null, and Instantiate then throws.
        return GameObject.Instantiate(o);
    }

    /// <summary>
    /// 리소스 로드 파일 경로는 Assets/Resources 이하로 확장자 제거한 부분 입력
    /// </summary>
    public static GameObject InstanceGameObject(string path, Transform parent)
    {
        GameObject o = (GameObject)Resources.Load(path);
        // Unlike the path-only overload, the copy is parented and keeps the prefab's local
        // position and scale.
        return InstanceGameObject(o, parent);
    }

    public static GameObject InstanceGameObject(GameObject res, Transform parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(res, parent);
        return go;
    }

    public static GameObject InstanceGameObject(GameObject res)
    {
        GameObject go = UnityEngine.Object.Instantiate(res);
        // Only this overload resets local position and scale after instantiating; without a parent
        // these are world values.
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 트랜스폼 로컬좌표 초기화
    /// </summary>
    public static void InitTransform(Transform tn)
    {
        tn.localPosition = Vector3.zero;
        tn.localScale = Vector3.one;
    }

    /// <summary>
    /// Each Toss overload invokes the delegate only when it is not null, so optional callbacks can
    /// be passed as null.
    /// </summary>
    public static void Toss(System.Action o)
    {
        if (o != null)
            o();
    }

    public static void Toss(System.Action<bool> o, bool n)
    {
        if (o != null)
            o(n);
    }

    public static void Toss(System.Action<int> o, int n)
    {
        if (o != null)
            o(n);
    }

    public static void Toss(System.Action<string, int> o, string s, int i)
    {
        if (o != null)
            o(s, i);
    }

    public static void Toss(System.Action<PResult, bool> o, PResult r, bool b)
    {
        if (o != null)
            o(r, b);
    }

    public static void Toss(System.Action<double> o, double v)
    {
        if (o != null)
            o(v);
    }

    /// <summary>
    /// The tween is taken by ref so the caller's field is cleared after Kill, making a second call
    /// a no-op.
    /// </summary>
    public static void KillTween(ref Tweener twn)
    {
        if (twn != null)
        {
            twn.Kill();
            twn = null;
        }
    }

    public static void KillTween(ref Sequence twn)
    {
        if (twn != null)
        {
            twn.Kill();
            twn = null;
        }
    }

    public static void KillSeq(ref Sequence seq)
    {
        if (seq != null)
        {
            seq.Kill();
            seq = null;
        }
    }

    /// <summary>
    /// 부모 설정 후 위치를 강제로 몬제 위치로 설정해줌
    /// </summary>
    public static void SetParent(Transform tn, Transform tnParent)
    {
        // SetParent keeps the world position first, and the next two lines then snap the object to
        // the parent's origin at unit scale.
        tn.SetParent(tnParent);
        tn.localPosition = Vector3.zero;
        tn.localScale = Vector3.one;
    }

    public static void SetActive(GameObject _go, bool _b)
    {
        // Null objects are ignored, and SetActive is only called when the state actually changes.
        if (_go != null && _go.activeSelf != _b)
        {
            _go.SetActive(_b);
        }
    }

    /// <summary>
    /// 부모 설정 후 위치를 강제로 몬제 위치로 설정해줌
    /// </summary>
    public static void InitTransform(Transform tn, Transform tnParent)
    {
        tn.SetParent(tnParent);
        InitTransform(tn);
    }

    public static void EnableCollider(GameObject go, bool enable)
    {
        // Passing true includes inactive children, so disabled branches are changed too.
        Collider[] colliders = go.GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < colliders.Length; ++i)
        {
            colliders[i].enabled = enable;
        }
    }

    public static void EnableCollider2D(GameObject go, bool enable)
    {
        Collider2D[] colliders = go.GetComponentsInChildren<Collider2D>(true);
        for (int i = 0; i < colliders.Length; ++i)
        {
            colliders[i].enabled = enable;
        }
    }

    /// <summary>
    /// 1~100 아님 1~10 같이 10 중 1은 10 허용되지 않음
    /// </summary>
    public static bool IsChance100(int v)
    {
        // Range(0, 100) yields 0..99, so v is a percentage: v = 30 succeeds for 30 of the 100
        // values, v <= 0 never succeeds and v >= 100 always does.
        int n = UnityEngine.Random.Range(0, 100);
        if (n < v)
            return true;
        return false;
    }

    /// <summary>
    /// 1~1000, 1~100 숫자 세분화
    /// </summary>
    public static bool IsChance1000(int v)
    {
        // Same rule on 0..999, for chances in tenths of a percent: v = 5 means 0.5%.
        int n = UnityEngine.Random.Range(0, 1000);
        if (n < v)
            return true;
        return false;
    }

    public static bool IsChance10000(int v)
    {
        // The range is 0..9999, so v is in hundredths of a percent.
        int n = UnityEngine.Random.Range(0, 10000);
        if (n < v)
            return true;
        return false;
    }

    /// <summary>
    /// 인덱스를[0 ~ length-1] 긁는다. 확률표 분포는 랜덤 + 가중치
    /// </summary>
    public static int GrabIndex(List<int> listChance)
    {
        int all = 0;
        List<int> listWeight = new List<int>();
        // Builds running totals: weights [10, 30, 60] give [10, 40, 100].
        for (int i = 0; i < listChance.Count; ++i)
        {
            all += listChance[i];
            listWeight.Add(all);
        }
        int rnd = UnityEngine.Random.Range(0, all);
        int answer = 0;
        for (int i = 0; i < listWeight.Count; ++i)
        {
            // The first running total above rnd wins, e.g. rnd = 25 picks index 1, so each index
            // is chosen in proportion to its weight; an empty list returns 0.
            if (rnd < listWeight[i])
            {
                answer = i;
                break;
            }
        }
        return answer;
    }

    /// <summary>
    /// 인덱스를[0 ~ length-1] 긁는다. 확률표 분포는 랜덤 + 가중치
    /// </summary>
    public static int GrabIndex(int[] listChance)
    {
        return GrabIndex(new List<int>(listChance));
    }


    public static string GrabRnd(string[] list)
    {
        // Integer Range excludes the upper bound, so every element, including the last, is picked
        // with equal odds.
        return list[UnityEngine.Random.Range(0, list.Length)];
    }

    /// <summary>
    /// 배열값을 기준으로 해당이 해당하는 위치값을 찾는다.
    /// </summary>
    public static int FindValue(int[] arry, int v)
    {
        for (int i = 0; i < arry.Length; i++)
        {
            // Returns the first index whose value is at least v: with [10, 20, 30], v = 15 gives
            // 1, v = 40 falls through to 2, and an empty array gives -1.
            if (v <= arry[i]) return i;
        }
        return arry.Length - 1;
    }

    /// <summary>
    /// 자식 트랜스폼 찾기
    /// </summary>
    public static Transform[] GetAllChildTransfom(Transform _parent)
    {
        return _parent.GetComponentsInChildren<Transform>(true);
    }

    /// <summary>
    /// 자식 트랜스폼 중에서 _name을 찾기
    /// </summary>
    public static Transform FindByName(Transform[] _allTransform, string _name)
    {
        foreach (var item in _allTransform)
        {
            if (item.name.Equals(_name))
                return item;
        }
        return null;
    }

    public static Transform FindByName(Transform parent, string name, bool _withInactive)
    {
        // The result includes parent itself, so parent can match its own name.
        Transform[] arryTn = parent.GetComponentsInChildren<Transform>(_withInactive);
        foreach (var item in arryTn)
        {
            if (item.name.Equals(name))
                return item;
        }
        return null;
    }

    /// <summary>
    /// 게임 카메라 좌표를 Ui 카메라 2d 좌표로
    /// </summary>
    public static Vector3 GamePosToUiPos(Vector3 gamePos)
    {
        Vector3 screenPos = PGameCam.ins.cam.WorldToScreenPoint(gamePos);
        // Goes through screen space; the screen z, the distance from the game camera, is reused as
        // depth for the UI camera.
        return PUiCam.ins.cam.ScreenToWorldPoint(screenPos);
    }

    /// <summary>
    /// UI 카메라 좌표를 게임 카메라 2d 좌표로 변환
    /// </summary>
    public static Vector3 UiPosToGamePos(Vector3 uiPos)
    {
        Vector3 screenPos = PUiCam.ins.cam.WorldToScreenPoint(uiPos);
        // Reverse of GamePosToUiPos, with the UI camera's screen depth reused for the game camera.
        return PGameCam.ins.cam.ScreenToWorldPoint(screenPos);
    }

    /// <summary>
    /// 로컬 포지션 z값 0으로
    /// </summary>
    public static void LocalPositionZ_Zero(Transform _tn)
    {
        Vector3 p = _tn.localPosition;
        p.z = 0;
        _tn.localPosition = p;
    }

    /// <summary>
    /// Ex) 154,474
    /// </summary>
    public static string ToMoney(int v)
    {
        // Uses the current culture's group separator, e.g. 154474 → "154,474" and 0 → "0".
        return v.ToString("#,##0");
    }

    /// <summary>
    /// Ex) 154,474
    /// </summary>
    public static string ToMoney(long v)
    {
        return v.ToString("#,##0");
    }
    public static string ToMoney(float v)
    {
        // Keeps up to two decimals and drops them when they are zero: 1234.5 → "1,234.5".
        return v.ToString("#,##0.##");
    }

    /// <summary>
    /// Ex) 154,474
    /// </summary>
    public static string ToMoney(BigInt b)
    {
        string source = b.ToString();
        StringBuilder sb = new StringBuilder();
        // n is offset so that commas fall every three digits from the right: for "1234567", n
        // starts at 2 and hits multiples of 3 after digits 1 and 4, giving "1,234,567"; "123456"
        // starts at 3 and gives "123,456".
        int n = 3 - (source.Length % 3);
        for (int i = 0; i < source.Length; i++)
        {
            sb.Append(source[i]);
            n++;
            if (i < source.Length - 1 && n % 3 == 0)
            {
                sb.Append(',');
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 인자로 특정 컴포넌트 요청
    /// </summary>
    public static T FindRoot<T>(Transform tn) where T : class
    {
        for (;;)
        {
            // Checks tn itself before walking up, and returns null once the root is passed without
            // a match.
            T comp = tn.GetComponent<T>();
            if (comp != null)
                return comp;

            tn = tn.parent;
            if (tn == null)
                return null;
        }
    }

    /// <summary>
    /// yyyymmdd로 문자화
    /// </summary>
    public static string ToStringDate(DateTime dateTime)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(dateTime.Year);
        sb.Append(dateTime.Month.ToString("00"));
        sb.Append(dateTime.Day.ToString("00"));
        return sb.ToString();
    }

    public static string TimeMinSecA(DateTime target)
    {
        // Remaining time until target; targets in the past come out as "00:00".
        TimeSpan timeSpan = target - PRealDate.Time;
        return TimeMinSec(timeSpan);
    }

    public static string ToDisplayTimeAuto(TimeSpan ts)
    {
        // Four bands: zero or negative gives "00:00"; a day or more gives days plus HH:MM, e.g.
        // 90061 s → "1day 01:01"; an hour or more gives total hours:MM:SS; anything shorter gives
        // total minutes:SS.
        if (ts.TotalMilliseconds <= 0)
        {
            return "00:00";
        }
        else if (ts.TotalDays >= 1)
        {
            return string.Format($"{(int)ts.TotalDays:0}day {ts.Hours:00}:{ts.Minutes:00}");
        }
        else if (ts.TotalHours >= 1)
        {
            return string.Format($"{(int)ts.TotalHours:00}:{ts.Minutes:00}:{ts.Seconds:00}");
        }
        else
        {
            return string.Format($"{(int)ts.TotalMinutes:00}:{ts.Seconds:00}");
        }
    }

    public static string TimeMinSec(TimeSpan timeSpan)
    {
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return "00:00";
        }

        // Only the Minutes and Seconds parts are used, e.g. 1 h 2 m 5 s gives "02:05".
        int m = timeSpan.Minutes;
        int s = timeSpan.Seconds;
        // Leftover milliseconds round the second up: 1:29.3 → "01:30", and 0:59.5 becomes 60 s,
        // which carries into "01:00".
        if (timeSpan.Milliseconds > 0)
        {
            s += 1;
        }

        if (s == 60)
        {
            s = 0;
            m += 1;
        }
        return string.Format("{0:00}:{1:00}", m, s);
    }

    public static string TimeHourMin(DateTime target)
    {
        TimeSpan timeSpan = target - PRealDate.Time;
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return "00:00";
        }

        // Days are folded into hours, so 1 day 2 h 5 m gives "26:05".
        int m = timeSpan.Hours + timeSpan.Days * 24;
        int s = timeSpan.Minutes;
        // A nonzero millisecond part rounds the minute up and carries at 60, e.g. 25 h 59 m 0.2 s
        // → "26:00".
        if (timeSpan.Milliseconds > 0)
        {
            s += 1;
        }

        if (s == 60)
        {
            m += 1;
            s = 0;
        }

        return string.Format("{0:00}:{1:00}", m, s);
    }



    public static string FloatToDisplayTimeAuto(float time)
    {
        // 86400 s is one day; shorter times use the hours:minutes:seconds form.
        if (time >= 60 * 60 * 24)
        {
            return FloatToDayHourMin(time);
        }
        else
        {
            return FloatToHourMinSec(time);
        }
    }

    public static string FloatToDayHourMin(float time)
    {
        // Rounded up to whole seconds first, e.g. 90061.2 → 90062 → "1d 1h 1m ", with unpadded
        // fields and a trailing space.
        time = Mathf.CeilToInt(time);

        TimeSpan timeSpan = TimeSpan.FromSeconds(time);
        StringBuilder sb = new StringBuilder();
        sb.Append((int)timeSpan.TotalDays);
        sb.Append("d ");
        sb.Append(timeSpan.Hours);
        sb.Append("h ");
        sb.Append(timeSpan.Minutes);
        sb.Append("m ");
        return sb.ToString();
    }

    public static string FloatToHourMinSec(double time)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(time);
        StringBuilder sb = new StringBuilder();
        // Uses total hours, not the hour part, so 100000 s → "27:46:40".
        sb.Append(((int)timeSpan.TotalHours).ToString("00"));
        sb.Append(':');
        sb.Append((timeSpan.Minutes).ToString("00"));
        sb.Append(':');
        sb.Append((timeSpan.Seconds).ToString("00"));
        return sb.ToString();
    }

    /// <summary>
    /// 시간 세팅
    /// </summary>
    public static string FloatToHourMin(float timeToDisplay)
    {
        // minutes료 변경
        float time = timeToDisplay;

        if (time > timeToDisplay)
        {
            time = timeToDisplay;
        }

        // Minutes are truncated and split into hours: 3725 s → 62 min → "01:02".
        int minute = (int)(time / 60);
        int hour = minute / 60;
        minute -= (hour * 60);

        StringBuilder sb = new StringBuilder();
        sb.Append(hour.ToString("00"));
        sb.Append(':');
        sb.Append(minute.ToString("00"));
        return sb.ToString();
    }

    /// <summary>
    /// 시간 세팅
    /// </summary>
    public static string FloatToMinSec(float time)
    {
        // Minutes are not capped at 60 and seconds are truncated: 125.7 → "02:05", 3725 → "62:05".
        int min = (int)(time / 60);
        int sec = (int)(time % 60);
        return min.ToString("00") + ":" + sec.ToString("00");
    }

    public static string FloatToTime_Sec(float time)
    {
        return time.ToString("00.00");
    }

    public static string FloatToSecXXs(float _time)
    {
        if (_time < 0)
        {
            _time = 0;
        }
        // Negative values clamp to 0; the format rounds to whole seconds and appends s, e.g. 3.6 →
        // "4s".
        return _time.ToString("0s");
    }

    public static string FloatToTime_XX_X(float time)
    {
        return time.ToString("00.0");
    }

    #region 어니메이션
    /// <summary>
    /// 현재 실행한 클립이 얼마나 걸리는지 초 값을 리턴
    /// </summary>
    public static float GetAnimationLength(Animator animator, string clipName)
    {
        // Looks the clip up by name among all of the controller's clips, whatever is playing, and
        // returns its length in seconds, or 0 if no clip matches.
        for (int i = 0; i < animator.runtimeAnimatorController.animationClips.Length; ++i)
        {
            if (animator.runtimeAnimatorController.animationClips[i].name.Equals(clipName))
            {
                return animator.runtimeAnimatorController.animationClips[i].length;
            }
        }
        return 0;
    }

    public bool IsPlayingAnimator(Animator _anim, string _name)
    {
        return _anim.GetCurrentAnimatorStateInfo(0).IsName(_name);
    }
    #endregion

    public static Color MakeWhiteColor(float alpha)
    {
        Color color = Color.white;
        color.a = alpha;
        return color;
    }

    public static Color MakeColorFromHex(string _hex)
    {
        // Eight characters are read as RRGGBBAA and six as RRGGBB with alpha 1, each pair parsed
        // as hex; any other length, including one with a leading #, returns white.
        if (_hex.Length == 8)
        {
            string sa = _hex.Substring(0, 2);
            string sb = _hex.Substring(2, 2);
            string sc = _hex.Substring(4, 2);
            string sd = _hex.Substring(6, 2);

            return new Color(Convert.ToInt32(sa, 16) / 255.0f, Convert.ToInt32(sb, 16) / 255.0f, Convert.ToInt32(sc, 16) / 255.0f, Convert.ToInt32(sd, 16) / 255.0f);
        }
        else if (_hex.Length == 6)
        {
            string sa = _hex.Substring(0, 2);
            string sb = _hex.Substring(2, 2);
            string sc = _hex.Substring(4, 2);

            // Each pair maps 00..FF to 0..1, e.g. "FF8000" → (1, 0.502, 0); non-hex characters
            // make Convert throw.
            return new Color(Convert.ToInt32(sa, 16) / 255.0f, Convert.ToInt32(sb, 16) / 255.0f, Convert.ToInt32(sc, 16) / 255.0f);
        }
        return Color.white;
    }

    public static Color MakeColor(int r, int g, int b)
    {
        // Maps channels from 0..255 to 0..1 with alpha 1, e.g. (255, 128, 0) → (1, 0.502, 0).
        Color color = new Color(r / 255f, g / 255f, b / 255f);
        return color;
    }

    public static Color ChangeAlpha(Color _c, float _alpha)
    {
        _c.a = _alpha;
        return _c;
    }

    /// <summary>
    /// 곱하기 후 가져오기 Float
    /// </summary>
    public static BigInt BigIntMulti(BigInt v, float x)
    {
        // x is truncated to hundredths and applied as an integer ratio: x = 1.5 gives p = 150, so
        // 1000 becomes 1000 * 150 / 100 = 1500; factors below 0.01 give p = 0.
        int p = (int)(x * 100);
        return v * p / 100;
    }

    public static void Toss(System.Action<BigInt> o, BigInt v)
    {
        if (o != null)
            o(v);
    }

    /// <summary>
    /// 10,556,34
    /// </summary>
    public static int[] ToIntArrySafe(string intDatas)
    {
        string[] inputValues = intDatas.Split(',');
        List<int> helpNowValues = new List<int>();
        foreach (var str in inputValues)
        {
            // Entries are trimmed, so "10, 556,34" → [10, 556, 34]; an empty or non-numeric entry,
            // such as one after a trailing comma, makes int.Parse throw.
            helpNowValues.Add(int.Parse(str.Trim()));
        }

        return helpNowValues.ToArray();
    }

    /// <summary>
    /// 파티클 이미션 모드 끄기
    /// </summary>
    public static void OffAllEmission(Transform _tn)
    {
        // Without the includeInactive flag only active systems are reached; emission stops, and
        // particles already alive finish normally.
        ParticleSystem[] arryPsc = _tn.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < arryPsc.Length; i++)
        {
            ParticleSystem.EmissionModule em = arryPsc[i].emission;
            em.enabled = false;
        }
    }

    /// <summary>
    /// _from의 x좌표를 _to의 x좌표 값으로 변경
    /// </summary>
    /// <param name="_from"></param>
    /// <param name="_to"></param>
    public static Vector3 ProjectionX(Vector3 _from, Vector3 _to)
    {
        _from.x = _to.x;
        return _from;
    }

    public static bool HasNewVersion(string versionServer, string versionClient)
    {
        try
        {
            // Parts are compared numerically from left to right and the first difference decides:
            // "1.2.10" vs "1.2.9" → true.
            string[] arryServer = versionServer.Split('.');
            string[] arryClient = versionClient.Split('.');

            for (int i = 0, l = arryServer.Length; i < l; i++)
            {
                int server = int.Parse(arryServer[i]);
                int client = int.Parse(arryClient[i]);
                if (server > client)
                {
                    return true;
                }
                else if (client > server)
                {
                    return false;
                }
            }
        }
        catch (Exception) { }

        // Reached for equal versions and after any exception, such as a parse error or a client
        // with fewer parts than the server.
        return false;
    }

    public static T CreateObject<T>(GameObject _res, Vector3 _pos)
    {
        GameObject go = GameObject.Instantiate(_res);
        go.transform.position = _pos;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// 특정 그룹 이름 재생
    /// </summary>
    public static void Leaf_PlayAnimation(Transform _parent, string _targetGroup)
    {
        // Only active children are searched, and each one whose groupName matches exactly is
        // played.
        Leaf_Animation[] arryLfAni = _parent.GetComponentsInChildren<Leaf_Animation>();
        foreach (var lfAni in arryLfAni)
        {
            if (lfAni.groupName == _targetGroup)
                lfAni.Play();
        }
    }

    /// <summary>
    /// 스탑
    /// </summary>
    public static void Leaf_PlayAnimation_Stop(Transform _parent, string _targetGroup)
    {
        Leaf_Animation[] arryLfAni = _parent.GetComponentsInChildren<Leaf_Animation>();
        foreach (var lfAni in arryLfAni)
        {
            if (lfAni.groupName == _targetGroup)
                lfAni.Stop();
        }
    }

    #region - UpdateDisplay -

    /// <summary>
    /// UpdateDisplay 함수를 호출. 통일성있게 입력받도록 region으로 묶어놓음
    /// </summary>
    public static void UpdateDisplayAll(Transform _tn, int _v)
    {
        // Inactive children are included, so hidden displays are refreshed with the same value.
        IUpdateDisplay[] arryInterface = _tn.GetComponentsInChildren<IUpdateDisplay>(true);
        foreach (var item in arryInterface)
        {
            item.UpdateDisplay(_v);
        }
    }
    #endregion

    public static int Int_Multiple_Float(int i_value, float f_value)
    {
        // Both factors are scaled to hundredths, multiplied as long so the product cannot overflow
        // int, and scaled back: 250 and 1.5 → 25000 * 150 / 10000 = 375.
        long value_01 = (long)i_value * 100;
        int value_02 = (int)(f_value * 100);

        value_01 = value_01 * value_02;
        return (int)(value_01 / 10000);
    }

    /// <summary>
    /// 숫자인지 확인
    /// </summary>
    public static bool isInt(string _value)
    {
        int return_value = 0;

        // TryParse returns false for null, empty, decimal or out-of-range text, e.g. "1.5".
        return int.TryParse(_value, out return_value);
    }
}

public class ShowOnlyAttribute : PropertyAttribute
{

}
public static class PUtilExtension
{
    public static int GrabIndex(this List<int> listChance)
    {
        return PUtil.GrabIndex(listChance);
    }

    public static void RotateTo(this Transform _tn, Vector3 _target)
    {
        PUtil.RotateTo(_tn, _target);
    }
}
