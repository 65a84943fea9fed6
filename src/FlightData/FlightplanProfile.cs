using UnityEngine;

//  ===================================================================
//  The flight profile: airports, routes, cruise level and the temperatures the FMC is given.
//  Altitudes are in feet, temperatures in whole degrees C.

public class FlightplanProfile
{
    public string _flightNumber = "";
    public string _departureAirport = "";
    public string _arrivalAirport = "";
    public string _alternateAirport = "";
    public string _coRouteID = "";
    public string _altCoRouteID = "";
    public int _cruiseAltitude;
    public int _cruiseTemp;
    public int _tropoAltitude = 36090;
    public int _groundTemp;

    //  also sets the cruise temperature to ISA: 15 C less 1.98 C per 1,000 ft, constant above the tropopause
    public void SetCruiseFL(int feet)
    {
        _cruiseAltitude = feet;
        _cruiseTemp = Mathf.RoundToInt(15f - 1.98f * System.Math.Min(feet, _tropoAltitude) / 1000f);
    }

    public int GetCruiseTemp() { return _cruiseTemp; }
    public void SetCruiseTemp(int temperature) { _cruiseTemp = temperature; }
    public string GetCruiseFLFormatted() { return "FL" + (_cruiseAltitude / 100).ToString("000"); }
    public void SetTropoAltitude(int feet) { _tropoAltitude = feet; }
    public void SetGroundTemp(int temperature) { _groundTemp = temperature; }
    public string GetArrivalAirport() { return _arrivalAirport; }
    public string GetCoRouteID() { return _coRouteID; }

    //  a company route runs from its departure to its arrival
    public void SetCoRouteID(string id, string departure, string arrival)
    {
        _coRouteID = id;
        _departureAirport = departure;
        _arrivalAirport = arrival;
    }

    //  ...an alternate one from the destination to the alternate
    public void SetAltCoRouteID(string id, string destination, string alternate)
    {
        _altCoRouteID = id;
        _alternateAirport = alternate;
    }
}
