/*
 * Checks the library against its own in-memory Backend, giving each backend test its own port so
 * it starts with an empty pages collection. The metadata test checks three things through the
 * configuration source: a failing request surfaces from Build, MetadataSettings holds the pages as
 * JSON, and an added page appears after a reload. The last test runs every ServicesBase call in an
 * order where each step depends on the state the previous ones left.
 */
using Application.Models;
using AutoMapper;
using Infrastructure.Extensions;
using Infrastructure.Managers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class Page : BaseModel
    {
        public string PageUrl { get; set; }
        public string Title { get; set; }
    }

    public class TitlePatch : PatchBaseModel
    {
        public string Title { get; set; }
    }

    public class InfrastructureTests
    {
        [Fact]
        public async Task MetadataIsStoredUnderPagesAndReloaded()
        {
            // Load blocks a pool thread each tick: on two cores the default minimum starves its HTTP call.
            ThreadPool.SetMinThreads(8, 8);
            // The ports differ from the other test's 5091 because two listeners cannot register
            // the same prefix.
            var url = "http://localhost:5090/api/pages";
            new Backend("http://localhost:5090/api/");
            var services = new ServicesBase(new HttpClient());
            await services.Post<Page>(url, new Page { PageUrl = "/", Title = "Data policy" });
            // Only item 0 exists, so pages/9 makes the stub answer 400, and Build is expected to
            // throw HttpRequestException.
            Assert.Throws<HttpRequestException>(() => new ConfigurationBuilder().AddApiConfiguration(s => { s.ReqUrl = url + "/9"; }).Build());

            var config = new ConfigurationBuilder().AddApiConfiguration(s => { s.ReqUrl = url; s.Period = 1; }).Build();
            // MetadataSettings is a JSON string whose Pages array holds the items in backend
            // order.
            Assert.Equal("Data policy", JObject.Parse(config["MetadataSettings"])["Pages"][0]["Title"]);

            await services.Post<Page>(url, new Page { PageUrl = "/about" });
            // The loop runs until a reload picks up the new page, failing on the fourth pass, so
            // it waits at most three times.
            for (var attempts = 0; !config["MetadataSettings"].Contains("/about"); attempts++)
            {
                var reloaded = new TaskCompletionSource();
                // A reload token fires only once, so each pass registers on the current one before
                // waiting.
                config.GetReloadToken().RegisterChangeCallback(_ => reloaded.TrySetResult(), null);
                Assert.True(attempts < 3);
                // WaitAsync throws TimeoutException if no reload arrives within five seconds.
                await reloaded.Task.WaitAsync(TimeSpan.FromSeconds(5));
            }
        }

        [Fact]
        public void MappingsAreRegistered()
        {
            var services = new ServiceCollection();
            services.AddInfrastructureMappings();
            // Throws if any configured map leaves a destination member unmapped.
            services.BuildServiceProvider().GetRequiredService<IMapper>().ConfigurationProvider.AssertConfigurationIsValid();
        }

        [Fact]
        public async Task ServicesBaseCallsTheBackend()
        {
            var api = "http://localhost:5091/api";
            var url = api + "/pages";
            new Backend(api + "/");
            var services = new ServicesBase(new HttpClient());

            // Items become [A, B], numbered 0 and 1.
            Assert.True((await services.Post<Page>(url, new Page { Title = "A" })).Succeeded);
            await services.Post<Page>(url, new Page { Title = "B" });
            // Put replaces item 1 (B) whole.
            Assert.Equal("Put", (await services.Put<Page>(url, new Page { PageUrl = "/", Title = "Put" }, 1)).Data.Title);
            // Patch merges into item 1, so the PageUrl "/" that Put set survives.
            Assert.Equal("/", (await services.Patch<Page>(url, new TitlePatch { Title = "Patched" }, 1)).Data.PageUrl);
            Assert.Equal("Patched", (await services.GetResult<Page>(api, "pages", null, 1)).Data.Title);
            // pages/2/1 asks the stub for page 2 of size 1, which is item 1.
            Assert.Equal("Patched", (await services.PaginatedPost<Page>(url, new Page(), 2, 1)).Data.Single().Title);
            // Removing item 0 shifts Patched to index 0, leaving it the only item for the final
            // GET.
            Assert.Equal("A", (await services.Delete<Page>(url, new Page(), 0)).Data.Title);
            Assert.Equal("Patched", (await services.GetPaginatedResult<Page>(api, "pages", null)).Data.Single().Title);
        }
    }
}
