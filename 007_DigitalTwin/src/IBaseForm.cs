namespace DigitalTwin
{
    /// <summary>
    /// A left-panel form: MainWindow registers it in FormMap, calls InitializeParam when it is shown
    /// and UpdateParam with the name of what the native side asks it to refresh.
    /// </summary>
    public interface IBaseForm
    {
        void InitializeParam();
        void UpdateParam(string aname);
    }
}
