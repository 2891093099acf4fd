using UnityEngine;

/// <summary>
/// Casting gauge over a hero: fills as the cast time runs out; Stop removes it.
/// </summary>
public class UiItemUnitCasting : MonoBehaviour
{
    public UIProgressBar progressCasting;
    public UILabel lbRemainTime;

    float mCastingTime;

    public void Show(float _castingTime, Vector3 _worldPos)
    {
        mCastingTime = _castingTime;
        transform.position = PUi.GameWorldToUiWorld(_worldPos);
        gameObject.SetActive(true);
        UpdateGauge(_castingTime);
    }

    public void UpdateGauge(float _remainTime)
    {
        float _remain = Mathf.Max(0f, _remainTime);
        progressCasting.value = mCastingTime > 0f ? 1f - Mathf.Clamp01(_remain / mCastingTime) : 1f;
        lbRemainTime.text = _remain.ToString("0.0");
    }

    public void Stop()
    {
        Destroy(gameObject);
    }
}
