/*
 * Builds one line reader per LSK side in Awake, ordered L1 to L6, then R1 to R6. The readers are
 * tied to sides, not pages, so they last across page changes, and each one asks FMCController for
 * the current page whenever it needs its element or colour. The renderer also holds the scratchpad
 * and the FMC message: errors set the message, and any scratchpad change clears it. Saved values
 * reach the readers through FMCDataRelay.
 */
using UnityEngine;
using System.Linq;

//  ===================================================================
//  The FMC screen: one reader (line) per LSK, the scratchpad (keypad text) and the FMC message.

public class FMCScreenRenderer : MonoBehaviour
{
    public static FMCScreenRenderer Instance;
    FMCScreenUIElement[] buttonUIReaders;
    string keypadText = "";
    public string fmcMessage = "";

    void Awake()
    {
        Instance = this;
        buttonUIReaders = System.Enum.GetValues<FMCLRButton.FMCLRSide>()
            .Select(side => new FMCScreenUIElement(side)).ToArray();
    }

    public FMCScreenUIElement[] GetButtonUIReaders() {
        return buttonUIReaders; }

    //  the reader whose LSK holds this channel on the current page
    public FMCScreenUIElement GetButtonUIReader(FMCLRButton.FmcFunc channel)
    {
        FMCPage currPage = FMCController.Instance.GetCurrentPage();
        // Returns null when no line on the current page holds the channel, and the first reader in
        // side order when several do. A channel of None matches the first side that has no
        // element.
        return buttonUIReaders.FirstOrDefault(reader => currPage.GetFMCDataChannel(reader.ButtonLRSide) == channel);
    }

    public string GetKeypadText() {
        return keypadText; }

    //  typing into the scratchpad (or clearing it) also clears the last message
    public void SetKeypadText(string text)
    {
        keypadText = text;
        // A message therefore stays up until the scratchpad next changes, including the clear done
        // by SetSubTextAndClear.
        fmcMessage = "";
    }

    public void ThrowFMCError(string message)
    {
        // The scratchpad is left as it was, so the entry stays for correction.
        fmcMessage = message;
        Debug.Log("FMC MESSAGE: " + message);
    }
}

//  One line of the screen, beside its LSK.
public class FMCScreenUIElement
{
    public FMCLRButton.FMCLRSide ButtonLRSide;
    public string subText = "";
    public string color = "";

    public FMCScreenUIElement(FMCLRButton.FMCLRSide side) { ButtonLRSide = side; }

    public void SetSubText(string text) { subText = text; }
    public void SetEmptySubText() { subText = ""; }
    public void SetColorMain(string newColor) { color = newColor; }

    FMCPageElement GetPageElement() {
        return FMCController.Instance.GetCurrentPage().GetFMCPageElement(ButtonLRSide); }

    public void SetSubTextAndClear(string text)
    {
        SetSubText(text);
        // The colour comes from the current page's element on this side, so that element must
        // exist.
        SetColorMain(GetPageElement().GetColor());
        FMCScreenRenderer.Instance.SetKeypadText("");
    }

    public FMCDataElement GetCorrespondingFMCSaveElement() {
        return FMCDataRelay.GetFMCDataElement(ButtonLRSide); }

    public bool HasSaveElement()
    {
        FMCDataElement element = GetCorrespondingFMCSaveElement();
        // A missing element and an empty value both count as nothing saved.
        return element != null && !string.IsNullOrEmpty(element.dataValue);
    }

    public void ApplySavedValue() {
        // Only the text is set, and the colour is left as it was.
        SetSubText(GetCorrespondingFMCSaveElement().dataValue); }

    public bool GetIsBracketed()
    {
        FMCPageElement element = GetPageElement();
        // A side with no element on the current page is not bracketed.
        return element != null && element.bracketed;
    }
}
