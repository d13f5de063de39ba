/*
 * Defines the success flag and messages every result carries, plus a covariant typed Data payload.
 */
using System.Collections.Generic;

namespace Infrastructure.Wrapper
{
    public interface IResult
    {
        List<string> Messages { get; set; }
        bool Succeeded { get; set; }
    }
    public interface IResult<out T> : IResult
    {
        T Data { get; }
    }
}
