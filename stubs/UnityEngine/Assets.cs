// Stand-in for Unity's engine: assets (blank placeholders for missing art and sound), asset bundles in the
// stand-in's text format, and WWW reading file:// URLs and the web folder for http(s) URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D() : this(1, 1) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : string.Empty };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a clip from a bundle lasts one second unless its line says otherwise.</summary>
        public float length { get; internal set; } = 1f;
    }

    public class TextAsset : Object { }

    public class Mesh : Object { }

    public class Material : Object { }

    public struct Hash128
    {
        readonly string value;

        public Hash128(string value) { this.value = value; }

        /// <summary>
        /// Unity's Parse reads a hex string into a 128-bit value, and its ToString gives 32 hex
        /// digits. This stub keeps the string as given and returns it unchanged.
        /// </summary>
        public static Hash128 Parse(string hashString) { return new Hash128(hashString); }

        public override string ToString() { return value ?? string.Empty; }
    }

    /// <summary>
    /// A bundle is a text file, one asset a line: "Name" gives a blank asset of the requested type,
    /// "Name=Full.Type.Name ..." a prefab holding those components in that order, "Name:seconds" a sound of that length.
    /// Look-ups ignore case and the file extension.
    /// </summary>
    public class AssetBundle : Object
    {
        readonly List<string> lines;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        AssetBundle(string text)
        {
            lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList();
        }

        internal static AssetBundle FromBytes(byte[] bytes) { return new AssetBundle(Encoding.UTF8.GetString(bytes)); }

        static string Key(string assetName)
        {
            var file = assetName.Split('/').Last();
            var dot = file.LastIndexOf('.');
            return (dot > 0 ? file.Substring(0, dot) : file).ToLowerInvariant();
        }

        static string NameOf(string line) { return line.Split('=', ':')[0].Trim(); }

        public Object LoadAsset(string assetName, Type type)
        {
            var line = lines.FirstOrDefault(l => Key(NameOf(l)) == Key(assetName));
            return line == null ? null : Load(line, type);
        }

        public T LoadAsset<T>(string assetName) where T : Object { return LoadAsset(assetName, typeof(T)) as T; }

        public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
        {
            var asset = LoadAsset(assetName, type);
            return new AssetBundleRequest(asset, asset == null ? new Object[0] : new[] { asset });
        }

        public AssetBundleRequest LoadAssetAsync<T>(string assetName) where T : Object { return LoadAssetAsync(assetName, typeof(T)); }

        public Object[] LoadAllAssets(Type type) { return lines.Select(l => Load(l, type)).Where(a => a != null).ToArray(); }

        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).OfType<T>().ToArray(); }

        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            var all = LoadAllAssets(typeof(T));
            return new AssetBundleRequest(all.FirstOrDefault(), all);
        }

        /// <summary>
        /// The body is empty in this stub. In Unity, Unload frees the bundle and, given true,
        /// destroys the assets loaded from it. Here those assets stay in the cache and are served
        /// again.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }

        Object Load(string line, Type type)
        {
            var name = NameOf(line);
            var key = name + "|" + type.FullName;
            if (loaded.TryGetValue(key, out var found) && found) return found;
            Object asset = null;
            var components = line.Contains("=") ? line.Substring(line.IndexOf('=') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(FindType).ToList() : new List<Type>();
            if (type == typeof(AssetBundleManifest))
                asset = new AssetBundleManifest(lines.Where(l => l != line).Select(NameOf).ToArray());
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || components.Count > 0)
            {
                var prefab = Player.CreateAsset(() => new GameObject(name));
                foreach (var component in components) prefab.AddComponent(component);
                asset = type == typeof(GameObject) || type == typeof(Object) ? prefab : (Object)prefab.GetComponent(type);
            }
            else if (type == typeof(AudioClip) || line.Contains(":"))
                asset = new AudioClip { length = line.Contains(":") ? float.Parse(line.Substring(line.IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture) : 1f };
            else if (type == typeof(Object)) asset = new TextAsset();
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) asset = (Object)Activator.CreateInstance(type, true);
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            if (!(asset is Component)) asset.name = name;
            return loaded[key] = asset;
        }

        static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        readonly int frame = Time.frameCount;

        internal AssetBundleRequest(Object asset, Object[] allAssets)
        {
            this.asset = asset;
            this.allAssets = allAssets;
        }

        public override bool isDone { get { return Time.frameCount > frame; } }

        public Object asset { get; private set; }

        public Object[] allAssets { get; private set; }
    }

    /// <summary>Made from the manifest bundle: every other line of that bundle names a bundle.</summary>
    public class AssetBundleManifest : Object
    {
        readonly string[] bundles;

        internal AssetBundleManifest(string[] bundles) { this.bundles = bundles; }

        public string[] GetAllAssetBundles() { return bundles.ToArray(); }

        /// <summary>
        /// Unity returns the hash of the bundle's built content. This stub returns the bundle name
        /// itself, so the cache key in LoadFromCacheOrDownload changes only with the name.
        /// </summary>
        public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(assetBundleName); }
    }

    /// <summary>
    /// file:// reads the file; http(s)://host/path reads host/path under Player.WebFolder (the query is
    /// ignored). A missing file, or no network, gives error. Done on the frame after it starts.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly int frame = Time.frameCount;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                // Unity's WWW downloads in the background. This stub reads the whole file inside
                // the constructor and only reports isDone a frame later.
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring("file://".Length));
                else if (Application.internetReachability == NetworkReachability.NotReachable) error = "Cannot resolve destination host";
                else
                {
                    var path = LocalPath(url);
                    if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
                    else error = "404 Not Found";
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                error = e.Message;
            }
            if (error != null) bytes = new byte[0];
        }

        /// <summary>The file that answers an http(s) URL, or null for other schemes.</summary>
        internal static string LocalPath(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https")) return null;
            return Path.Combine(Player.WebFolder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
        }

        /// <summary>Downloads once into the bundle cache, then reads from there until the cache is cleaned.</summary>
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc = 0)
        {
            // The crc argument is ignored in this stub. Unity checks a nonzero CRC against the
            // downloaded bundle and fails the load on a mismatch.
            var cached = Path.Combine(Caching.Folder, Uri.EscapeDataString(url + "_" + hash));
            if (File.Exists(cached)) return new WWW("file://" + cached);
            var www = new WWW(url);
            if (www.error == null)
            {
                Directory.CreateDirectory(Caching.Folder);
                File.WriteAllBytes(cached, www.bytes);
            }
            return www;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0)
        {
            return LoadFromCacheOrDownload(url, new Hash128(version.ToString()), crc);
        }

        public string url { get; private set; }

        public string error { get; private set; }

        public byte[] bytes { get; private set; }

        public bool isDone { get { return Time.frameCount > frame; } }

        public override bool keepWaiting { get { return !isDone; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        /// <summary>A blank texture: images are not decoded.</summary>
        public Texture2D texture { get { return new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(url.Split('?')[0]) }; } }

        public AssetBundle assetBundle { get { return error != null ? null : bundle ?? (bundle = AssetBundle.FromBytes(bytes)); } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        public void Dispose() { }
    }
}
