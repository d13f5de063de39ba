using Microsoft.Extensions.Configuration;

namespace Infrastructure.Extensions
{
    /// <summary>
    /// Where the page metadata is fetched from (ReqUrl) and how often, in seconds (Period).
    /// </summary>
    public class ApiConfigurationSource : IConfigurationSource
    {
        public string ReqUrl { get; set; }
        public int Period { get; set; }

        public IConfigurationProvider Build(IConfigurationBuilder builder)
        {
            return new ApiConfigurationProvider(this);
        }
    }
}
