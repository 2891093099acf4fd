/*
 * Scene singleton for the UI root that caches its Transform and UIRoot, forces a 16:9 full-screen
 * resolution and can instantiate preload prefabs hidden.
 */
using UnityEngine;

public class PUiRoot : MonoBehaviour
{
    public static PUiRoot ins { get; private set; }

    public Transform tn;
    public Transform preloadTarget;

    public UIRoot uiRoot;

    public GameObject[] preloads;


    void Awake()
    {
        ins = this;
        tn = transform;
        uiRoot = GetComponent<UIRoot>();
    }

    void Start()
    {
        // The height comes from integer math on the width, e.g. 1366 gives 1366*9/16 = 768.
        Screen.SetResolution(Screen.width, Screen.width * 9 / 16, true);
    }

    private void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public void PreLoadUis()
    {
        foreach (var go in preloads)
        {
            if (go != null)
            {
                GameObject newGo = Instantiate(go, preloadTarget);
                newGo.SetActive(false);
            }
        }
    }
}
