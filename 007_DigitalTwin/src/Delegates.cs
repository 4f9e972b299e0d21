namespace DigitalTwin
{
    /// <summary>true locks the UI while a worker thread uses the native side; false unlocks it.</summary>
    public delegate void ProtectMutiThread(bool a_protect);

    /// <summary>Opens (true) or closes (false) the simulation view.</summary>
    public delegate void SimulateHandler(bool is_open);

    public delegate void AddWeldHandler();

    public delegate void AllCheckedHandler();

    public delegate void AllUnCheckedHandler();

    public delegate void btnSamePosState();
}
