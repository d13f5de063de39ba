/*
 * Holds one page's title, description, image and Facebook and Twitter sharing tags, as delivered
 * in the API's paged metadata list.
 */
namespace Infrastructure.Extensions
{
    public class MetadataPageConfiguration
    {
        /// <summary>
        /// Fields missing from the API JSON stay null after Newtonsoft deserialization; nothing
        /// here enforces values.
        /// </summary>
        public string PageUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public string FacebookType { get; set; }
        public string FacebookTitle { get; set; }
        public string FacebookDescription { get; set; }
        public string FacebookUrl { get; set; }
        public string FacebookSiteName { get; set; }
        public string FacebookImage { get; set; }
        public string TwitterTitle { get; set; }
        public string TwitterCard { get; set; }
        public string TwitterDescription { get; set; }
        public string TwitterImage { get; set; }
    }
}
