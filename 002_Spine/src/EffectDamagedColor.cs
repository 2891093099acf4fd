/*
 * Tints the material of every child SpriteRenderer through DOTween. Play lerps from white to red
 * over 0.125 s and PlayBack returns it, while FadeOut lowers alpha from 1 to 0. Initialize must
 * run first to collect the renderers, inactive ones included. Play and FadeOut kill the previous
 * tween before starting. SetUpdate(true) makes the tweens ignore Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;

public class EffectDamagedColor : MonoBehaviour {

    SpriteRenderer[] _rdr;
    Tweener _twn;

    public void Initialize()
    {
        _rdr = GetComponentsInChildren<SpriteRenderer>(true);
    }

    public void AlphaOne()
    {
		PUtil.KillTween(ref _twn);
		for(int i=0; i<_rdr.Length; ++i)
			_rdr[i].material.color = Color.white;
    }

    public void FadeOut(float _time)
    {
		PUtil.KillTween(ref _twn);

		for(int i=0; i<_rdr.Length; ++i)
			_rdr[i].material.color = Color.white;

		_twn = DOVirtual.Float(1f, 0f, _time, OnChangedAlpha).SetUpdate(true);
    }

    void OnChangedAlpha(float _alpha)
    {
        var color = PUtil.ChangeAlpha(Color.white, _alpha);
        for(int i=0; i<_rdr.Length; ++i)
            _rdr[i].material.color = color;
    }

    public void Play()
    {
		PUtil.KillTween(ref _twn);
        _twn = DOVirtual.Float(0f, 1f, 0.125f, OnChangedColor).OnComplete(PlayBack).SetUpdate(true);
    }

    void OnChangedColor(float _color)
    {
        for(int i=0; i<_rdr.Length; ++i)
            _rdr[i].material.color = Color.Lerp(Color.white, Color.red, _color);
    }

    public void PlayBack()
    {
		_twn = DOVirtual.Float(1f, 0f, 0.125f, OnChangedColor).SetUpdate(true);
    }
}
