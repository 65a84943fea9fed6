using UnityEngine;

//  ===================================================================
//  This class acts as the medium between input data that has been verified,
//  and the database that has to store and remember all of that.
//  Keep in mind this class is not equal to "FMCDataWriter", which is a class that actually
//  WRITES the processed input into their respective data channels.

public class FMCDataRelay : MonoBehaviour
{
    public static FMCDataRelay instance;
    [SerializeField] FMCDataDB selectedFMCDatabase;
    public FMCDataDB GetSelectedFMCDatabase() {
        return selectedFMCDatabase; }
    public static FMCDataElement GetFMCDataElement(FMCLRButton.FMCLRSide LRID)
    {
        //  this is a static function that gets the associated FMC data, based on the currently
        //  operated page.
        FMCPage currPage = FMCController.Instance.GetCurrentPage();
        FMCLRButton.FmcFunc _channel = currPage.GetFMCDataChannel(LRID);
        return instance.GetSelectedFMCDatabase().PullDataSave(_channel);
    }

    public static FMCDataElement GetFMCDataElement(FMCLRButton.FmcFunc _channel)
    {
        return instance.GetSelectedFMCDatabase().PullDataSave(_channel);
    }

    void Awake() {
        instance = this;
        selectedFMCDatabase.LoadAttachedElements(); }
    void Start() {
        FMCInsertionReport.OnInsertionReport += OnInsert; }
    void OnDestroy() {
        FMCInsertionReport.OnInsertionReport -= OnInsert; }

    protected virtual void OnInsert(FMCInsertionReport rep)
    {
        FMCLRButton.FmcFunc _channel = rep.dataChannel;
    }
}
