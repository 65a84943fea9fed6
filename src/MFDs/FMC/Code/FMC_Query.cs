//  ===================================================================
//  Requests to verify entries against a database (AirportsDB), and their results.

public interface IFMCQuerier
{
    /// <summary>
    /// AirportsDB.VerifyData raises its static success event instead of calling the requester, so
    /// this is reached through that subscription.
    /// </summary>
    void OnFMCDataInputQuerySuccess(FMCQueryResult result);
}

public class FMCQuerySettings
{
    public enum QueryMode { Input }
    public enum QueryType { Airport, Runway }

    public FMCLRButton.FmcFunc channel;
    public QueryMode queryMode;
    public QueryType queryType;

    public FMCQuerySettings(FMCLRButton.FmcFunc _channel, QueryMode mode, QueryType type)
    {
        channel = _channel;
        queryMode = mode;
        queryType = type;
    }

    public static FMCQuerySettings GetAirportsInputSettings() {
        // Airport queries always use the departure/arrival channel, and AirportsDB requires every
        // queried string to be a known airport.
        return new FMCQuerySettings(FMCLRButton.FmcFunc.Set_Departure_Arrival, QueryMode.Input, QueryType.Airport); }

    public static FMCQuerySettings GetDepRunwayInputSettings(FMCLRButton.FmcFunc _channel) {
        // For runway queries, AirportsDB looks up supportString as the airport and checks only
        // queriedStrings[0] against its runways.
        return new FMCQuerySettings(_channel, QueryMode.Input, QueryType.Runway); }
}

public class FMCQueryRequest
{
    public IFMCQuerier requester;
    public FMCQuerySettings settings;
    /// <summary>
    /// Airport queries check all of these strings; runway queries check only the first.
    /// </summary>
    public string[] queriedStrings;
    //  e.g. the airport whose runway is queried
    public string supportString;
    public FMCInputProcessor.FMCDataType supportDataType;

    public FMCQueryRequest(IFMCQuerier _requester, FMCQuerySettings _settings, string[] _queriedStrings)
    {
        requester = _requester;
        settings = _settings;
        queriedStrings = _queriedStrings;
    }
}

public class FMCQueryResult
{
    /// <summary>
    /// AirportsDB raises results only on success. A failed check sets the screen message instead.
    /// </summary>
    public enum FMCQueryResultEnum { Success, Failure }

    public FMCQueryResultEnum result;
    /// <summary>
    /// The receiver reads the channel and the entered strings from this request.
    /// </summary>
    public FMCQueryRequest _requestForThisResult;

    public FMCQueryResult(FMCQueryResultEnum _result, FMCQueryRequest request)
    {
        result = _result;
        _requestForThisResult = request;
    }
}
