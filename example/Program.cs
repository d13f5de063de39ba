/*
 * Starts an in-memory stub backend on port 5081, seeds two pages and builds configuration from the
 * pages URL with a one-second Period. It prints MetadataSettings before and after a title patch,
 * then prints each remaining ServicesBase answer and the IMapper type that
 * AddInfrastructureMappings registers.
 */
using Application.Models;
using AutoMapper;
using Infrastructure.Extensions;
using Infrastructure.Managers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

var api = "http://localhost:5081/api";
var url = api + "/pages";
new Backend(api + "/");
var services = new ServicesBase(new HttpClient());
void Print(string call, object answer) => Console.WriteLine(call + ": " + JsonConvert.SerializeObject(answer));

// The stub numbers items from 0, so Home is item 0 and About item 1.
await services.Post<Page>(url, new Page { PageUrl = "/", Title = "Home" });
await services.Post<Page>(url, new Page { PageUrl = "/about", Title = "About" });

var config = new ConfigurationBuilder().AddApiConfiguration(s => { s.ReqUrl = url; s.Period = 1; }).Build();
Console.WriteLine("MetadataSettings: " + config["MetadataSettings"]);
// Para1 1 targets pages/1, renaming About; the wait below outlasts the one-second Period.
Print("Patch", await services.Patch<Page>(url, new TitlePatch { Title = "About us" }, 1));
await Task.Delay(1500);
Console.WriteLine("MetadataSettings after a period: " + config["MetadataSettings"]);

Print("GetResult", await services.GetResult<Page>(api, "pages", null, 0));
Print("GetPaginatedResult", await services.GetPaginatedResult<Page>(api, "pages", null));
// The stub reads pages/2/1 as page 2 of size 1, which is item 1.
Print("PaginatedPost", await services.PaginatedPost<Page>(url, new Page(), 2, 1));
// Removes Home and returns it.
Print("Delete", await services.Delete<Page>(url, new Page(), 0));

var mappings = new ServiceCollection();
mappings.AddInfrastructureMappings();
Console.WriteLine("IMapper: " + mappings.BuildServiceProvider().GetRequiredService<IMapper>().GetType().Name);

class Page : BaseModel
{
    public string PageUrl { get; set; }
    public string Title { get; set; }
}

class TitlePatch : PatchBaseModel
{
    public string Title { get; set; }
}
