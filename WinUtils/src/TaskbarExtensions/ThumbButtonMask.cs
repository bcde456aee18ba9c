namespace WinUtils.TaskbarExtensions
{
    // Represents a mask that specifies which fields in a thumbnail toolbar button are valid or should be set. 
    public enum THUMBBUTTONMASK
    {
        /// <summary>
        /// Members combine with bitwise OR to mark several fields valid at once.
        /// </summary>
        THB_BITMAP = 0x1, // The iBitmap member is valid and contains a value. 
        THB_ICON = 0x2, // The hIcon member is valid and contains a value. 
        THB_TOOLTIP = 0x4, // The szTip member is valid and contains a value. 
        THB_FLAGS = 0x8, // The dwFlags member is valid and contains a value. 
    }
}
