// Stands in for the Unity engine's WWW, AssetBundle, Caching and JsonUtility, written for this project: a real HTTP GET, no bundle reading.
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A GET of the url on a background task; yield it to wait until it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data = new byte[0];
        string failure;

        public string error { get { return done ? failure : null; } }
        public string text { get { return done ? Encoding.UTF8.GetString(data) : ""; } }
        /// <summary>Always null: the stand-in cannot read the engine's bundle files.</summary>
        public AssetBundle assetBundle { get { return null; } }
        public override bool keepWaiting { get { return !done; } }

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                data = new byte[0];
                failure = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
            }
            done = true;
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleRequest : YieldInstruction
    {
        public Object asset { get { return null; } }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
        };

        /// <summary>Fills the public fields of a new T (nested classes, arrays and structs too); unknown names are ignored.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
    }
}
