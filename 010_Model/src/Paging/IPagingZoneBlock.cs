namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block that carries paging zones
    /// </summary>
    public interface IPagingZoneBlock
    {
        PagingZoneList Zones { get; }
    }
}
