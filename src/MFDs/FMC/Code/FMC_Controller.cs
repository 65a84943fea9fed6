/*
 * Reads FMCPages.txt in Awake and groups its rows into pages by their first field, in the order
 * the names first appear. Each row becomes one line element of its page. The first page in the
 * file is shown at start, and SetCurrentPage switches by name. FMCPage answers lookups by LSK side
 * with the first matching element, or with channel None when there is none.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//  ===================================================================
//  Holds the FMC pages (read from FMCPages.txt) and which one is on the screen.

public class FMCController : MonoBehaviour
{
    public static FMCController Instance;
    List<FMCPage> pages = new List<FMCPage>();
    FMCPage currentPage;

    void Awake()
    {
        Instance = this;
        foreach (string[] fields in FMCDataDB.ReadStreamingAsset("FMCPages.txt"))
        {
            // Rows of the same page need not be next to each other, because each row searches the
            // pages built so far.
            FMCPage page = pages.Find(p => p.pageName == fields[0]);
            if (page == null) { page = new FMCPage(fields[0]); pages.Add(page); }
            page.elements.Add(new FMCPageElement(fields));
        }
        // The file must hold at least one data line, or there is no page to start on.
        currentPage = pages[0];
    }

    public FMCPage GetCurrentPage() {
        return currentPage; }
    public void SetCurrentPage(string pageName) {
        // First throws on a name that no page has, and the page stays unchanged.
        currentPage = pages.First(p => p.pageName == pageName); }
}

public class FMCPage
{
    public string pageName;
    public List<FMCPageElement> elements = new List<FMCPageElement>();

    public FMCPage(string name) { pageName = name; }

    public FMCPageElement GetFMCPageElement(FMCLRButton.FMCLRSide side) {
        // Returns null when no line sits on this side, and the first match when several do.
        return elements.Find(e => e.side == side); }

    public FMCLRButton.FmcFunc GetFMCDataChannel(FMCLRButton.FMCLRSide side)
    {
        FMCPageElement element = GetFMCPageElement(side);
        return (element == null) ? FMCLRButton.FmcFunc.None : element.channel;
    }
}

//  One line of a page: its LSK, channel, colours, empty string, and whether it is a [bracketed] prompt.
public class FMCPageElement
{
    public FMCLRButton.FMCLRSide side;
    public FMCLRButton.FmcFunc channel;
    public bool bracketed;
    string color, errorColor, emptyString;

    //  fields: page;side;channel;color;errorColor;emptyString;bracketed
    public FMCPageElement(string[] fields)
    {
        // fields[0], the page name, is used by the controller. Enum.Parse and bool.Parse throw on
        // values they don't recognise, which stops Awake.
        side = System.Enum.Parse<FMCLRButton.FMCLRSide>(fields[1]);
        channel = System.Enum.Parse<FMCLRButton.FmcFunc>(fields[2]);
        color = fields[3];
        errorColor = fields[4];
        emptyString = fields[5];
        bracketed = bool.Parse(fields[6]);
    }

    public string GetColor() { return color; }
    public string GetErrorColor() { return errorColor; }
    public string GetEmptyString() { return emptyString; }
}
