namespace TPartEditor
{
    /// <summary>
    /// The one modifier the viewer tracks; Nothing is the default, 0.
    /// </summary>
    public enum CurrentPressedKey
    {
        CurPressedKey_Nothing,
        CurPressedKey_Shift,
        CurPressedKey_Ctrl
    }
}
