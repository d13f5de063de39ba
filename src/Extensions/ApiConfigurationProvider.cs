using Infrastructure.Wrapper;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading;

namespace Infrastructure.Extensions
{
    /// <summary>
    /// Configuration provider that fetches page metadata from ReqUrl and stores it under the single
    /// key "MetadataSettings", refreshed every Period seconds.
    /// </summary>
    internal class ApiConfigurationProvider : ConfigurationProvider, IDisposable
    {
        private readonly Timer _timer;
        private readonly ApiConfigurationSource _apiConfigurationSource;

        public ApiConfigurationProvider(ApiConfigurationSource apiConfigurationSource)
        {
            _apiConfigurationSource = apiConfigurationSource;
            // First timer tick fires after one Period, so startup data depends on the builder
            // calling Load once itself. A failed tick keeps the last settings.
            _timer = new Timer(x => {
                try { Load(); } catch (Exception) { }
            }, null, TimeSpan.FromSeconds(_apiConfigurationSource.Period), TimeSpan.FromSeconds(_apiConfigurationSource.Period));
        }
        public void Dispose()
        {
            // Stops further ticks before disposing so no new Load starts during teardown.
            _timer?.Change(Timeout.Infinite, 0);
            _timer?.Dispose();
            Console.WriteLine("Dispose timer");
        }


        public override void Load()
        {
            string url = _apiConfigurationSource.ReqUrl;
            using (var httpClient = new HttpClient())
            {
                // Blocks on the async calls because ConfigurationProvider.Load is synchronous.
                var response = httpClient.GetAsync(url).ConfigureAwait(false).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                var res = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                PaginatedResult<MetadataPageConfiguration>? result = JsonConvert.DeserializeObject<PaginatedResult<MetadataPageConfiguration>>(res);
                if (result != null)
                {
                    string value = JsonConvert.SerializeObject(result);
                    // Renames the wrapper's Data property to Pages; quotes inside field values
                    // are escaped, so only the property name matches.
                    value = value.Replace("\"Data\":", "\"Pages\":");


                    // Both branches store the same value and raise OnReload; the first run adds
                    // the key, later runs overwrite it.
                    if (!Data.ContainsKey("MetadataSettings"))
                    {
                        Data.Add("MetadataSettings", value);
                        // OnReload fires the reload token so IOptionsMonitor and change-token
                        // consumers pick up the new value.
                        OnReload();//this will notify the change!   
                        Console.WriteLine("added at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        Console.WriteLine(res ?? "");
                    }
                    else
                    {
                        Data["MetadataSettings"] = value;
                        OnReload();//this will notify the change!   
                        Console.WriteLine("update at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        Console.WriteLine(res ?? "");
                    }
                }
            }
        }
    }
}
