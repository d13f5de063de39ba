using System.Collections.Generic;

namespace Infrastructure.Wrapper
{
    public class Result : IResult
    {
        public List<string> Messages { get; set; }
        public bool Succeeded { get; set; }
    }

    public class Result<T> : Result, IResult<T>
    {
        public T Data { get; set; }
    }

    /// <summary>
    /// One page of items, carried under Data as the backend sends them.
    /// </summary>
    public class PaginatedResult<T> : Result
    {
        public List<T> Data { get; set; }
    }
}
