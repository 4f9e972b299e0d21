using System.Windows;

namespace PCR
{
    /// <summary>
    /// Indicates what key is pressed currently
    /// Помечает что нажато в данный момент
    /// </summary>
    public enum CurrentPressedKey
    {
        /// <summary>
        /// The first member is the default value, 0, so a new or reset state means no key is
        /// pressed.
        /// </summary>
        CurPressedKey_Nothing,
        CurPressedKey_Shift
    }

    /// <summary>
    /// Specifies possible 3D actions
    /// Перечисление, указывающее действие с 3D
    /// </summary>
    public enum CurrentAction3d
    {
        /// <summary>
        /// Nothing is the default value, 0, so a fresh view starts with no 3D action in progress.
        /// </summary>
        CurAction3d_Nothing,
        CurAction3d_WindowZooming,
        CurAction3d_DynamicZooming,
        CurAction3d_DynamicPanning,
        CurAction3d_DynamicRotation,
        CurAction3d_BoxSelection,
        CurAction3d_Manipulator
    }
}
