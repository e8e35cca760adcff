namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block that stands for a paging station
    /// </summary>
    public interface IPagingStationBlock
    {
        PagingStation Station { get; }
    }
}
