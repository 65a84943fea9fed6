using UnityEngine;

//  =============================================================================================
//  Call this class' functions to load data into each FMC reader, based on what page info
//  needs to be loaded.

public class FMCDataLoader : MonoBehaviour
{
    private void Start()
    {
        //  RESET common FMC data to default values, if opted to do so on start.
        if (FMCPageManager.instance.resetFMCOnStart)
        {
            ResetFMCData();
        }
        //  loads them up if opted for, too
        if (FMCPageManager.instance.loadSavedOnPageReady)
        {
            LoadRecentPageInfo();
        }
    }

    public static void LoadRecentPageInfo()
    {
        FMCDataDB dataDB = FMCDataRelay.instance.GetSelectedFMCDatabase();
        if (dataDB == null)
        {
            Debug.LogError("FMC: Failed to find loaded FMC package/database. Aborting.");
            return;
        }

        //  load info for buttons only
        foreach (FMCScreenUIElement uiElement in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            bool hasSavedValue = uiElement.HasSaveElement();  //  gets whether this button even has a save data to load

            FMCPage activePage = FMCController.Instance.GetCurrentPage();

            FMCPageElement pageElement = activePage.GetFMCPageElement(uiElement.ButtonLRSide);

            if (uiElement.GetIsBracketed()) { uiElement.SetEmptySubText(); continue; }

            //  regularly, if no saved value to use, we should make the UI appear empty.
            //  hence this code
            if (hasSavedValue)
            {
                uiElement.ApplySavedValue();
            }
            else
            {
                uiElement.SetEmptySubText();
            }

            if (pageElement != null)
            {
                //  get the color. if this element has a save value, get color that corresponds
                //  to the value insertion state (e.g. default/mandatory?)
                //  if not, use the default error color.
                string colorToApply = (hasSavedValue) ? pageElement.GetColor() : pageElement.GetErrorColor();
                uiElement.SetColorMain(colorToApply);

                if(colorToApply == pageElement.GetErrorColor())
                {
                    //  oh, and also, if the value to modify (sub idx) is colored with an error color.
                    //  it means we should also have a default empty value ("----")
                    uiElement.SetSubText(pageElement.GetEmptyString());
                }
            }       
        }

        FMCPageManager.instance.ResetFlagPageHasChanged();     //  It has officially "not changed since last read"
    }

    //  Should be called ONLY once, at the start of an operational session (e.g. when FMC boots up)   
    public static void ResetFMCData()
    {
        foreach(FMCScreenUIElement uiElement in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            FMCDataElement element = uiElement.GetCorrespondingFMCSaveElement();
            if(element == null)
            {
                continue;
            }

            element.dataValue = element.resetValue;
        }
    }   
}
