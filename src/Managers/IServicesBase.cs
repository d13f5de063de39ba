/*
 * Declares the generic calls a manager makes against an API URL, each returning a result wrapper
 * whose payload type is chosen by T.
 */
using Application.Models;
using Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Infrastructure.Managers
{
    public interface IServicesBase : IManager
    {
        /// <summary>
        /// The optional untyped Para arguments default to null; how they are applied is left to the
        /// implementation.
        /// </summary>
        Task<Result<T>> GetResult<T>(string apiUrl, string pageName, string actionName, object? Para1 = null, object? Para2 = null, object? Para3 = null, object? Para4 = null);
        Task<PaginatedResult<T>> GetPaginatedResult<T>(string apiUrl, string pageName, string actionName, object? Para1 = null, object? Para2 = null, object? Para3 = null, object? Para4 = null, object? Para5 = null);

        /// <summary>
        /// Writes return the IResult interface, while reads and PaginatedPost return concrete
        /// wrapper classes.
        /// </summary>
        Task<IResult<T>> Post<T>(string apiUrl, BaseModel requestBody);

        Task<PaginatedResult<T>> PaginatedPost<T>(string apiUrl, BaseModel requestBody, object? Para1 = null, object? Para2 = null);
        Task<IResult<T>> Put<T>(string apiUrl, BaseModel requestBody, object? Para1 = null);
        Task<IResult<T>> Patch<T>(string apiUrl, PatchBaseModel requestBody, object? Para1 = null, object? Para2 = null, object? Para3 = null);

        Task<IResult<T>> Delete<T>(string apiUrl, BaseModel requestBody, object? Para1 = null, object? Para2 = null);
    }
}
