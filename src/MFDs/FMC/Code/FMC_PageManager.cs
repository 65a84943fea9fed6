using UnityEngine;

//  ===================================================================
//  Switches the FMC pages (the page keys), and tells whether the page has changed since it was last loaded.

public class FMCPageManager : MonoBehaviour
{
    public static FMCPageManager instance;
    public bool resetFMCOnStart = true;
    public bool loadSavedOnPageReady = true;
    public bool pageHasChanged;

    void Awake() {
        instance = this; }

    public void ResetFlagPageHasChanged() {
        pageHasChanged = false; }

    public void ShowPage(string pageName)
    {
        FMCController.Instance.SetCurrentPage(pageName);
        pageHasChanged = true;
        Debug.Log("FMC: showing page " + pageName);
        if (loadSavedOnPageReady)
        {
            FMCDataLoader.LoadRecentPageInfo();
        }
    }
}
