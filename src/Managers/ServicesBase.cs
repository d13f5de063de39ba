/*
 * Wraps HttpClient for the backend's REST calls. Each public method passes its HTTP verb, an
 * optional body and its URL parts to Send, which drops the null parts and joins the rest with "/".
 * Send then sends the body as UTF-8 JSON and deserializes the answer text into Result or
 * PaginatedResult. The status code is never checked, so Succeeded and Messages come only from the
 * JSON.
 */
using Application.Models;
using Infrastructure.Wrapper;
using Newtonsoft.Json;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Infrastructure.Managers
{
    /// <summary>
    /// Calls the backend APIs; each URL is apiUrl and the URL parts that are not null, joined with "/".
    /// </summary>
    public class ServicesBase : IServicesBase
    {
        /// <summary>
        /// Supplied by the caller and never disposed here.
        /// </summary>
        private readonly HttpClient _httpClient;

        public ServicesBase(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// GetResult(api, "pages", null, 0) requests api + "/pages/0"; the null actionName leaves
        /// no empty segment.
        /// </summary>
        public Task<Result<T>> GetResult<T>(string apiUrl, string pageName, string actionName, object? Para1 = null, object? Para2 = null, object? Para3 = null, object? Para4 = null)
            => Send<Result<T>>(HttpMethod.Get, null, apiUrl, pageName, actionName, Para1, Para2, Para3, Para4);

        public Task<PaginatedResult<T>> GetPaginatedResult<T>(string apiUrl, string pageName, string actionName, object? Para1 = null, object? Para2 = null, object? Para3 = null, object? Para4 = null, object? Para5 = null)
            => Send<PaginatedResult<T>>(HttpMethod.Get, null, apiUrl, pageName, actionName, Para1, Para2, Para3, Para4, Para5);

        /// <summary>
        /// Awaited because Task&lt;Result&lt;T&gt;&gt; does not convert to
        /// Task&lt;IResult&lt;T&gt;&gt;; the body goes to apiUrl unchanged.
        /// </summary>
        public async Task<IResult<T>> Post<T>(string apiUrl, BaseModel requestBody)
            => await Send<Result<T>>(HttpMethod.Post, requestBody, apiUrl);

        /// <summary>
        /// Para1 and Para2 follow apiUrl in order, so (url, body, 2, 1) posts to url/2/1.
        /// </summary>
        public Task<PaginatedResult<T>> PaginatedPost<T>(string apiUrl, BaseModel requestBody, object? Para1 = null, object? Para2 = null)
            => Send<PaginatedResult<T>>(HttpMethod.Post, requestBody, apiUrl, Para1, Para2);

        public async Task<IResult<T>> Put<T>(string apiUrl, BaseModel requestBody, object? Para1 = null)
            => await Send<Result<T>>(HttpMethod.Put, requestBody, apiUrl, Para1);

        public async Task<IResult<T>> Patch<T>(string apiUrl, PatchBaseModel requestBody, object? Para1 = null, object? Para2 = null, object? Para3 = null)
            => await Send<Result<T>>(HttpMethod.Patch, requestBody, apiUrl, Para1, Para2, Para3);

        /// <summary>
        /// DELETE also carries the serialized body.
        /// </summary>
        public async Task<IResult<T>> Delete<T>(string apiUrl, BaseModel requestBody, object? Para1 = null, object? Para2 = null)
            => await Send<Result<T>>(HttpMethod.Delete, requestBody, apiUrl, Para1, Para2);

        /// <summary>
        /// Sends the body, if any, as JSON and reads the answer as JSON.
        /// </summary>
        private async Task<TResult> Send<TResult>(HttpMethod method, object? requestBody, params object?[] urlParts)
        {
            // string.Join formats each part with ToString, so an int 1 becomes "1"; disposing the
            // request also disposes its content.
            using var request = new HttpRequestMessage(method, string.Join("/", urlParts.Where(x => x != null)));
            if (requestBody != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(requestBody), Encoding.UTF8, "application/json");
            }
            // SendAsync does not throw on an error status, so a 400 answer's body is deserialized
            // like any other.
            using var response = await _httpClient.SendAsync(request);
            return JsonConvert.DeserializeObject<TResult>(await response.Content.ReadAsStringAsync());
        }
    }
}
