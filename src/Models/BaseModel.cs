namespace Application.Models
{
    /// <summary>
    /// Base of the request bodies sent to the backend.
    /// </summary>
    public class BaseModel
    {
    }

    /// <summary>
    /// Base of the request bodies sent with Patch.
    /// </summary>
    public class PatchBaseModel
    {
    }
}
