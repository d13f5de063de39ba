namespace Infrastructure.Managers
{
    /// <summary>
    /// Marker for the library's managers.
    /// </summary>
    public interface IManager
    {
    }
}
