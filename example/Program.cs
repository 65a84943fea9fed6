//  ===================================================================
//  Does Unity's part for the FMC, and no more: creates the components a scene would hold,
//  sends Awake and Start, then turns each line of standard input into a key press
//  ("PAGE INIT_B", "L1 KJFK/KLAX", or "L1" alone) and prints the screen after it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FMCHost
{
    /// <summary>
    /// Boot fills this list in the order that Awake and Start are later sent. The nine core
    /// components come first, then the twelve buttons.
    /// </summary>
    static List<MonoBehaviour> components = new List<MonoBehaviour>();
    /// <summary>
    /// Press finds the LSK for a key line here, by its side. Boot clears the map before it creates
    /// new buttons.
    /// </summary>
    static Dictionary<FMCLRButton.FMCLRSide, FMCLRButton> buttons = new Dictionary<FMCLRButton.FMCLRSide, FMCLRButton>();

    public static void Boot()
    {
        FMCDataRelay relay = new FMCDataRelay();
        // The database goes into the relay's field before any Awake is sent, just as a scene fills
        // its fields when it loads.
        SetSerializedField(relay, "selectedFMCDatabase", new FMCDataDB());
        components = new List<MonoBehaviour> { new GlobalFlightData(), new FMCController(), new FMCPageManager(),
            new FMCScreenRenderer(), relay, new FMCDataLoader(), new FMCDataWriter(), new FMCFlightplan(), new AirportsDB() };
        buttons.Clear();
        // There is one button for each of the twelve sides, L1 to R6. Each is added after the core
        // components, so it receives Awake and Start after them.
        foreach (FMCLRButton.FMCLRSide side in Enum.GetValues<FMCLRButton.FMCLRSide>())
        {
            buttons[side] = new FMCLRButton();
            SetSerializedField(buttons[side], "buttonSide", side);
            components.Add(buttons[side]);
        }
        // Every component gets Awake before any gets Start. Start handlers, such as
        // FMCFlightplan's event subscription, can therefore rely on every static Instance already
        // being set.
        components.ForEach(component => component.SendMessage("Awake"));
        components.ForEach(component => component.SendMessage("Start"));
    }

    public static void Shutdown() {
        // SendMessage skips components that have no OnDestroy, so this only reaches the ones that
        // unsubscribe or clean up.
        components.ForEach(component => component.SendMessage("OnDestroy")); }

    //  as a scene fills a serialized field
    static void SetSerializedField(object component, string field, object value) {
        component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value); }

    public static void Press(string keyLine)
    {
        // The line splits at the first space only: "L1 KJFK/KLAX" gives ["L1", "KJFK/KLAX"], and
        // any later spaces stay part of the entry. "L1" alone gives one word, so the scratchpad is
        // left as it is.
        string[] words = keyLine.Trim().Split(' ', 2);
        if (words[0] == "PAGE")
        {
            FMCPageManager.instance.ShowPage(words[1]);
            return;
        }
        if (words.Length > 1)
        {
            FMCScreenRenderer.Instance.SetKeypadText(words[1]);
        }
        // An unknown key name makes Enum.Parse throw, and Main catches and logs it.
        buttons[Enum.Parse<FMCLRButton.FMCLRSide>(words[0])].OnClick();
    }

    public static string Screen()
    {
        FMCPage page = FMCController.Instance.GetCurrentPage();
        // Each row holds the side, the channel padded to 22, the subtext padded to 14 and, only
        // when there is subtext, the colour. TrimEnd removes the padding, so an empty line with no
        // element prints as "L3 None".
        IEnumerable<string> lines = FMCScreenRenderer.Instance.GetButtonUIReaders().Select(reader =>
            $"{reader.ButtonLRSide} {page.GetFMCDataChannel(reader.ButtonLRSide),-22} {reader.subText,-14} {(reader.subText == "" ? "" : reader.color)}".TrimEnd());
        string message = FMCScreenRenderer.Instance.fmcMessage;
        return $"==== {page.pageName} ====\n{string.Join("\n", lines)}\n[{FMCScreenRenderer.Instance.GetKeypadText()}]"
            + (message == "" ? "" : "\nMSG: " + message) + "\n";
    }

    static void Main()
    {
        Boot();
        Console.WriteLine(Screen());
        string keyLine;
        while ((keyLine = Console.ReadLine()) != null)
        {
            // A failing key press is logged to standard error, the loop goes on, and the screen is
            // still printed.
            try { Press(keyLine); }
            catch (Exception e) { Debug.LogError(e); }   //  as Unity's player loop goes on
            Console.WriteLine("> " + keyLine + "\n" + Screen());
        }
        Shutdown();
    }
}
