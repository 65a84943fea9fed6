/*
 * Turns one scratchpad entry into typed parts for whichever subscriber handles the clicked LSK's
 * channel. ProcessInput asks the current page for the channel and builds one
 * FMCProcessedInformation holding that channel and the side's screen line. It fills that object's
 * groups with FMCProcessedInput records, which all share one FMCProcessedFragment, and then raises
 * OnDataProcessComplete. Nothing is raised when the LSK has no channel or when any part fails to
 * type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

//  ===================================================================
//  On an LSK click: splits the scratchpad entry on '/', types each part by the first
//  regex of FMCRegex that fully matches it, groups the parts by type and announces the result.

public static class FMCInputProcessor
{
    public enum FMCDataType { Airport, Int, Decimal, Text }

    public static event System.Action<FMCProcessedInformation> OnDataProcessComplete;

    public static void ProcessInput(FMCLRButton.FMCLRSide side)
    {
        FMCLRButton.FmcFunc channel = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(side);
        // An LSK with no channel on this page ignores the click, and no error is shown.
        if (channel == FMCLRButton.FmcFunc.None) { return; }

        string keypad = FMCScreenRenderer.Instance.GetKeypadText();
        FMCProcessedFragment fragment = new FMCProcessedFragment { insertedKeypad = keypad };
        // First throws if no screen line has this side.
        FMCProcessedInformation info = new FMCProcessedInformation(channel,
            FMCScreenRenderer.Instance.GetButtonUIReaders().First(reader => reader.ButtonLRSide == side));

        // Split keeps empty parts: "KJFK/" yields "KJFK" and "", and the empty part matches no
        // pattern.
        foreach (string part in keypad.Split('/'))
        {
            FMCRegexToFMCTypeTable table = FMCRegex.GetRegexSeparationTable
                .FirstOrDefault(t => Regex.IsMatch(part, '^' + t.regex + '$'));
            if (table == null)
            {
                FMCScreenRenderer.Instance.ThrowFMCError("FORMAT ERROR");
                // One bad part rejects the whole entry, so parts already typed are dropped and no
                // event fires.
                return;
            }

            // Groups appear in the order their type first occurs, so the first group's first input
            // is the entry's first part; "FL350/54" gives a Text group, then an Int group.
            FMCProcessedInputGroup group = info.GetGroupByDataType(table.dataType);
            if (group == null)
            {
                group = new FMCProcessedInputGroup { dataType = table.dataType };
                info.fmcProcessedInputGroups.Add(group);
            }
            group.processedInputs.Add(new FMCProcessedInput { _inputString = part, _ProcessedFragment = fragment });
        }

        Debug.Log($"FMC: processed \"{keypad}\" for {channel}.");
        OnDataProcessComplete?.Invoke(info);
    }
}

public class FMCRegexToFMCTypeTable
{
    public FMCInputProcessor.FMCDataType dataType;
    public string regex;
}

/// <summary>
/// "1.5" fails Airport and Int, so Decimal takes it before Text can; "22R" falls through to Text.
/// </summary>
public static class FMCRegex
{
    //  in order of precedence: a part takes the first type that matches it
    public static readonly FMCRegexToFMCTypeTable[] GetRegexSeparationTable = {
        new FMCRegexToFMCTypeTable { dataType = FMCInputProcessor.FMCDataType.Airport, regex = @"[A-Z]{4}" },
        new FMCRegexToFMCTypeTable { dataType = FMCInputProcessor.FMCDataType.Int, regex = @"-?[0-9]+" },
        new FMCRegexToFMCTypeTable { dataType = FMCInputProcessor.FMCDataType.Decimal, regex = @"[0-9]*\.[0-9]+" },
        new FMCRegexToFMCTypeTable { dataType = FMCInputProcessor.FMCDataType.Text, regex = @"[A-Z0-9.]+" },
    };
}

//  The processed scratchpad entry, by the channel of the clicked LSK.
public class FMCProcessedInformation
{
    FMCLRButton.FmcFunc channel;
    FMCScreenUIElement reader;
    public List<FMCProcessedInputGroup> fmcProcessedInputGroups = new List<FMCProcessedInputGroup>();

    public FMCProcessedInformation(FMCLRButton.FmcFunc _channel, FMCScreenUIElement _reader)
    {
        channel = _channel;
        reader = _reader;
    }

    public FMCLRButton.FmcFunc GetFMCChannel() { return channel; }
    public FMCScreenUIElement GetFMCReader() { return reader; }

    /// <summary>
    /// Returns null when no group of that type exists yet, which is how ProcessInput knows to
    /// create one.
    /// </summary>
    public FMCProcessedInputGroup GetGroupByDataType(FMCInputProcessor.FMCDataType type) {
        return fmcProcessedInputGroups.Find(g => g.dataType == type); }

    /// <summary>
    /// ProcessInput fires only after adding at least one group, so this returns the entry's first
    /// part; it throws on an empty list.
    /// </summary>
    public string GetImmediateString() {
        return fmcProcessedInputGroups[0].processedInputs[0]._inputString; }
}

//  The parts of one type, in the order they were typed.
public class FMCProcessedInputGroup
{
    public FMCInputProcessor.FMCDataType dataType;
    public List<FMCProcessedInput> processedInputs = new List<FMCProcessedInput>();

    /// <summary>
    /// For "KJFK/KLAX" the Airport group gives {"KJFK", "KLAX"}, in the order typed.
    /// </summary>
    public string[] GetAllStringsFromAllFragments() {
        return processedInputs.Select(p => p._inputString).ToArray(); }
}

public class FMCProcessedInput
{
    public string _inputString;
    public FMCProcessedFragment _ProcessedFragment;
}

public class FMCProcessedFragment
{
    public string insertedKeypad;   //  the whole scratchpad entry
}
