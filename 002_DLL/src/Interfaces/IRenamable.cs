namespace Elsalix.VelveTia.Interfaces
{
    /// <summary>
    /// An object whose name the user can change
    /// </summary>
    public interface IRenamable
    {
        /// <summary>
        /// ObservableRenamable implements this, and its setter notifies only when the new name
        /// differs by ordinal comparison.
        /// </summary>
        string Name { get; set; }
    }
}
