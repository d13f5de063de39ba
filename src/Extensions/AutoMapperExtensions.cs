/*
 * Registers AutoMapper with the service collection, scanning the assembly that contains this code
 * for mapping profiles.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Infrastructure.Extensions
{
    public static class AutoMapperExtensions
    {
        public static void AddInfrastructureMappings(this IServiceCollection service)
        {
            service.AddAutoMapper(Assembly.GetExecutingAssembly());
        }
    }
}
