// Stand-in for the backend API, which can't be had here: keeps JSON items per collection (the
// first path segment after the prefix) in memory. Items are numbered from 0, pages from 1.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class Backend
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _basePath;
    private readonly Dictionary<string, List<JToken>> _collections = new Dictionary<string, List<JToken>>();

    public Backend(string prefix)
    {
        _basePath = new Uri(prefix).AbsolutePath;
        _listener.Prefixes.Add(prefix);
        _listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (true)
        {
            var context = await _listener.GetContextAsync();
            string answer;
            try
            {
                answer = JsonConvert.SerializeObject(new { Succeeded = true, Data = Handle(context.Request) });
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 400;
                answer = JsonConvert.SerializeObject(new { Succeeded = false, Messages = new[] { e.Message } });
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    private JToken Handle(HttpListenerRequest request)
    {
        var segments = request.Url.AbsolutePath.Substring(_basePath.Length).Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (!_collections.TryGetValue(segments[0], out var items))
        {
            _collections[segments[0]] = items = new List<JToken>();
        }
        var numbered = int.TryParse(segments[^1], out var number);
        var body = request.HasEntityBody ? JToken.Parse(new StreamReader(request.InputStream).ReadToEnd()) : null;
        switch (request.HttpMethod)
        {
            case "GET":
                return numbered ? items[number] : new JArray(items);
            case "POST" when numbered && int.TryParse(segments[^2], out var page):
                return new JArray(items.Skip((page - 1) * number).Take(number));
            case "POST":
                items.Add(body);
                return body;
            case "PUT":
                return items[number] = body;
            case "PATCH":
                ((JObject)items[number]).Merge(body);
                return items[number];
            case "DELETE":
                var item = items[number];
                items.RemoveAt(number);
                return item;
        }
        throw new NotSupportedException(request.HttpMethod);
    }
}
