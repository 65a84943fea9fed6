/*
 * Reads ';'-separated rows from StreamingAssets files for the FMC's components. The database holds
 * a list of data elements loaded from FMCData.txt, each with a channel and a reset value.
 * PushStringData sets the value of the first element with that channel and then raises a static
 * report naming the channel. PushStringDataForced first adds an element when the channel has none.
 * Lookups search the list in order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

//  ===================================================================
//  The FMC database: one data element per channel, read from FMCData.txt.
//  Every push is announced with an FMCInsertionReport.

public class FMCDataDB
{
    List<FMCDataElement> elements = new List<FMCDataElement>();

    //  the data lines of a StreamingAssets file, split on ';' ('#' starts a comment line)
    public static IEnumerable<string[]> ReadStreamingAsset(string fileName)
    {
        // A line counts as a comment only if '#' is its very first character. Blank and all-space
        // lines are dropped.
        return File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, fileName))
            .Where(line => line.Trim() != "" && !line.StartsWith("#"))
            .Select(line => line.Split(';'));
    }

    public void LoadAttachedElements()
    {
        // Replaces the whole list, so any values pushed before are lost. The second field becomes
        // the reset value, and dataValue starts as "".
        elements = ReadStreamingAsset("FMCData.txt")
            .Select(fields => new FMCDataElement(System.Enum.Parse<FMCLRButton.FmcFunc>(fields[0]), fields[1]))
            .ToList();
        Debug.Log($"FMC: loaded {elements.Count} data elements.");
    }

    public FMCDataElement PullDataSave(FMCLRButton.FmcFunc channel) {
        // Returns null when no element holds the channel.
        return elements.Find(e => e.channel == channel); }

    public void PushStringData(FMCLRButton.FmcFunc channel, string value)
    {
        FMCDataElement element = PullDataSave(channel);
        if (element == null)
        {
            Debug.LogError("FMC: no data element for channel " + channel + ".");
            return;
        }
        element.dataValue = value;
        // The report comes after the value is stored, so handlers read the new value.
        FMCInsertionReport.Report(channel);
    }

    //  ...same, but creates the element where there is none
    public void PushStringDataForced(FMCLRButton.FmcFunc channel, string value)
    {
        if (PullDataSave(channel) == null)
        {
            // The new element gets an empty reset value. The push below then stores the value and
            // reports it once.
            elements.Add(new FMCDataElement(channel, ""));
        }
        PushStringData(channel, value);
    }

    public void EraseData(FMCLRButton.FmcFunc channel) {
        // Expects the channel to have an element.
        PullDataSave(channel).dataValue = ""; }
}

public class FMCDataElement
{
    public FMCLRButton.FmcFunc channel;
    public string dataValue = "";
    public string resetValue;

    public FMCDataElement(FMCLRButton.FmcFunc _channel, string _resetValue)
    {
        channel = _channel;
        resetValue = _resetValue;
    }
}

public class FMCInsertionReport
{
    public FMCLRButton.FmcFunc dataChannel;
    public static event System.Action<FMCInsertionReport> OnInsertionReport;

    public static void Report(FMCLRButton.FmcFunc channel) {
        // Every subscriber is called at once on this thread. With no subscribers this does
        // nothing.
        OnInsertionReport?.Invoke(new FMCInsertionReport { dataChannel = channel }); }
}
