/*
 * On start, creates the UI and back-key systems and shows the loading screen with its saved
 * progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadManager : MonoBehaviour {
  public static string nextScene = string.Empty;

  void Start() {
    PUi.Create();
    PBackKey.Create();
    UiLoading.ins.BringInWithSavedProgress();
  }
}
