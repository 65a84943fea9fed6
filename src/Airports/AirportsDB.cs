using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//  ===================================================================
//  The airport database (Airports.txt: ICAO code and runways), which verifies
//  the airports and runways the FMC is given before they are written.

public class AirportsDB : MonoBehaviour
{
    public static AirportsDB Instance;
    public static event System.Action<FMCQueryResult> OnFMCQuerySuccess;
    Dictionary<string, string[]> runwaysByAirport = new Dictionary<string, string[]>();

    void Awake()
    {
        Instance = this;
        foreach (string[] fields in FMCDataDB.ReadStreamingAsset("Airports.txt"))
        {
            runwaysByAirport[fields[0]] = fields[1].Split(' ');
        }
    }

    public void VerifyData(FMCQueryRequest request)
    {
        bool found;
        if (request.settings.queryType == FMCQuerySettings.QueryType.Airport)
        {
            found = request.queriedStrings.All(runwaysByAirport.ContainsKey);
        }
        else
        {
            //  runway: does the support airport have it?
            found = runwaysByAirport.TryGetValue(request.supportString, out string[] runways)
                && runways.Contains(request.queriedStrings[0]);
        }

        if (!found)
        {
            FMCScreenRenderer.Instance.ThrowFMCError("NOT IN DATABASE");
            return;
        }
        Debug.Log("AirportsDB: verified " + string.Join("/", request.queriedStrings));
        OnFMCQuerySuccess?.Invoke(new FMCQueryResult(FMCQueryResult.FMCQueryResultEnum.Success, request));
    }
}
