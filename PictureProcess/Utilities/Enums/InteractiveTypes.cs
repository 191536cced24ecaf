namespace Utilities.Enums
{
    /// <summary>
    /// The program's interaction states (CommonData.InteractiveType).
    /// </summary>
    public enum InteractiveTypes
    {
    }
}
