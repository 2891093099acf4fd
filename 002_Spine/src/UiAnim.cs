using UnityEngine;


/// <summary>
/// 오픈, 클로즈, 알파 애니메이션 클래스
/// </summary>
public abstract class UiAnim : MonoBehaviour
{
	/// <summary>
	/// Set while a tween runs; callers wait on it.
	/// </summary>
	public abstract bool isPlaying { get; protected set; }
	public abstract void Play();  
}
