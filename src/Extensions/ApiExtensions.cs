/*
 * Adds a caller-configured API configuration source to a configuration builder.
 */
using Microsoft.Extensions.Configuration;
using System;

namespace Infrastructure.Extensions
{
    public static class ApiExtensions
    {
        public static IConfigurationBuilder AddApiConfiguration(this IConfigurationBuilder builder, Action<ApiConfigurationSource> action)
        {
            var source = new ApiConfigurationSource();
            // The callback sets ReqUrl and Period, which the provider later reads.
            action(source);
            return builder.Add(source);
        }

    }
}
