using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overlay shown while at least one owner holds it; a single shared instance is kept in ins.
/// </summary>
public class SingleBattleBlind : MonoBehaviour {

	public GameObject goBlind;

	public List<GameObject> mAllOnwer = new List<GameObject>();

	public static SingleBattleBlind ins { get; private set; }

	void Awake() {
		ins = this;
		
		// The child is turned on while the root is turned off, so showing the root alone shows the
		// blind.
		goBlind.SetActive(true);
		gameObject.SetActive(false);
	}

	void OnDestroy() {
		if(ins == this) {
			ins = null;
		}
	}

	/// <summary>
	/// Each owner is recorded once; the blind stays shown until every recorded owner has called
	/// DissMiss.
	/// </summary>
	public void BringIn(GameObject _onwer) {

		if(mAllOnwer.Count == 0) {
			gameObject.SetActive(true);
		}
		if(!mAllOnwer.Contains(_onwer)) {
			mAllOnwer.Add(_onwer);
		}
	}

	/// <summary>
	/// Owners that were never recorded are ignored.
	/// </summary>
	public void DissMiss(GameObject _onwer) {

		if(mAllOnwer.Contains(_onwer)) {
			mAllOnwer.Remove(_onwer);

			if(mAllOnwer.Count == 0) {
				gameObject.SetActive(false);
			}
		}
	}
}
