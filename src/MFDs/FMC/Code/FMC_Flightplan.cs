/*
 * Subscribes in Start to AirportsDB's static success event, and unsubscribes in OnDestroy. For a
 * verified departure/arrival pair, alternate or runway, it writes the entry onto the screen line
 * holding that channel on the current page, and into the selected database. Only the
 * departure/arrival pair also updates the flight profile. Other channels are ignored.
 */
using UnityEngine;

//  ===================================================================
//  The flight plan side of the FMC: writes what AirportsDB has verified (FROM/TO, ALTN,
//  departure runway) into the flight profile, the screen line and the database.

public class FMCFlightplan : MonoBehaviour, IFMCQuerier
{
    public static FMCFlightplan instance;

    void Awake() {
        instance = this; }
    void Start() {
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess; }
    void OnDestroy() {
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess; }

    public string GetDepartureAirportICAO() {
        return GlobalFlightData.Instance._flightplanProfile._departureAirport; }
    public string GetArrivalAirportICAO() {
        return GlobalFlightData.Instance._flightplanProfile.GetArrivalAirport(); }

    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        FMCLRButton.FmcFunc channel = result._requestForThisResult.settings.channel;
        string[] queried = result._requestForThisResult.queriedStrings;
        // Alternate and runway queries show their first queried string as is.
        string line = queried[0];

        switch (channel)
        {
            case FMCLRButton.FmcFunc.Set_Departure_Arrival:
                GlobalFlightData.Instance._flightplanProfile._departureAirport = queried[0];
                GlobalFlightData.Instance._flightplanProfile._arrivalAirport = queried[1];
                // For ["KJFK", "KLAX"] the profile gets KJFK and KLAX, and the line reads
                // "KJFK/KLAX".
                line = queried[0] + "/" + queried[1];
                break;
            case FMCLRButton.FmcFunc.Set_AlternateAirport:
            case FMCLRButton.FmcFunc.Set_Runway:
                break;
            default:
                // For other channels, nothing is shown or stored.
                return;
        }

        FMCScreenRenderer.Instance.GetButtonUIReader(channel).SetSubTextAndClear(line);
        // The forced push stores the entry even if FMCData.txt has no element for the channel, and
        // it raises the insertion report.
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(channel, line);
        Debug.Log(channel + " SET TO: " + line);
    }
}
