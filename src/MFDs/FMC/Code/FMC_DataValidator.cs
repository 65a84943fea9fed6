using UnityEngine;

/// <summary>
/// Every validator must report its own channel; the writer and the queries route results by
/// channel.
/// </summary>
public interface IFMCDataValidator
{
    //  A definite, unique data channel to name for each DataValidator.
    FMCLRButton.FmcFunc GetDataChannel();
    FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected();
    string GetValidationRegularExpressions(int index);
    void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput);
    FMCProcessedInformation GetLastSubmissionPendingProcess();
    public void AnnounceValidation() { }

    void _Verify(FMCProcessedInformation info);
    void ConfirmInputToFlightplan(FMCProcessedInformation _info);
}

//  ===========================================================================
//  FMC_DataValidator: The class that describes how data inputs should be validated/handled,
//  and what regular expressions should match.
//  Each FMC function that calls on an input-processing scheme should have a unique derivative of this class.

public abstract class FMCDataValidator : MonoBehaviour, IFMCDataValidator
{
    public static FMCDataValidator Instance;

    [SerializeField] protected FMCLRButton.FmcFunc channel;

    //  What DATA TYPES this validator expects to see as a "valid" flag.
    //  Since each element in the enum determines an individual regularEXP statement.
    //  E.g., if the insertion is a runway #, and type has "int", validSeperations will contain a regex validator
    //  that only checks for that.
    [SerializeField]
    protected FMCInputProcessor.FMCDataType[] uniqueFmcDataTypesExpected =
        new FMCInputProcessor.FMCDataType[2];

    //  get channel/data type of this validator
    public FMCLRButton.FmcFunc GetDataChannel() { return channel; }
    public virtual FMCLRButton.FmcFunc GetAwaitedDataChannel()
    { return GetDataChannel(); }
    public FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected() {
        return uniqueFmcDataTypesExpected; }
    public string GetValidationRegularExpressions(int index)
    {
        // Out-of-range indexes snap to the nearest end, e.g. 5 with two expected types reads index
        // 1. With an empty array the upper bound is -1, so the lookup throws.
        index = Mathf.Clamp(index, 0, uniqueFmcDataTypesExpected.Length - 1);

        FMCRegexToFMCTypeTable[] tables = FMCRegex.GetRegexSeparationTable;
        // The first table entry with the matching data type wins, and null is returned when none
        // matches. The pattern is anchored at both ends, so "[0-9]{3}" becomes "^[0-9]{3}$" and
        // rejects "1234".
        foreach(FMCRegexToFMCTypeTable table in tables)
        {
            if (table.dataType == uniqueFmcDataTypesExpected[index])
            {
                //  Fullmatch.
                return '^' + table.regex + '$';
            }
        }
        return null;
    }

    /// <summary>
    /// The base class forwards every processed input, whatever its channel, so any channel check
    /// belongs in the _Verify override.
    /// </summary>
    public virtual void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput)
    {
        _Verify(_processedInput);
    }

    [SerializeField] protected FMCProcessedInformation lastSubmissionPendingProcess;
    public FMCProcessedInformation GetLastSubmissionPendingProcess() {
        return lastSubmissionPendingProcess; }

    //  called when the currently cached fmc processed info is valid
    public virtual void _Verify(FMCProcessedInformation _info) {
    }

    public void ConfirmInputToFlightplan(FMCProcessedInformation _info)
    {
        Debug.Log($"validator announcing processed info.");
    }

    /// <summary>
    /// The event is static, so the handler added here must be removed in OnDestroy, or the event
    /// keeps calling destroyed validators.
    /// </summary>
    protected virtual void Start() {
          FMCInputProcessor.OnDataProcessComplete += OnInputProcessCompletedListener;
      }

    protected virtual void OnDestroy() {
          FMCInputProcessor.OnDataProcessComplete -= OnInputProcessCompletedListener;
      }
}
