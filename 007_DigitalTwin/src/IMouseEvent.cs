namespace DigitalTwin
{
    /// <summary>
    /// A left-panel form that takes the mouse presses MainWindow forwards from the 3-D view.
    /// </summary>
    public interface IMouseEvent
    {
        void MousePress(MouseButton mBtn, int x, int y);
    }
}
