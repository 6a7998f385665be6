/*
 * Keeps one shared ResourceManager built from a name from rx.cJ and a value computed from the
 * instance. Static lookups of strings and objects go through it. Each lookup gets the loader from
 * Kl6.cJ and returns null when that yields null.
 */
using System.Globalization;
using System.Resources;
using System.Threading;

namespace Localization
{
  internal sealed class ResourceLoader
  {
    private static ResourceLoader loader;
    private ResourceManager resources;

    internal ResourceLoader()
    {
      n4.cJ(n4.Uv);
      this.resources = new ResourceManager(rx.cJ(36002, rx.m9), tLr.cJ(U9C.cJ((object) this, U9C.c8l), tLr.aL6));
    }

    static ResourceLoader() => n4.cJ(n4.Uv);

    private static ResourceLoader GetLoader()
    {
      if (ResourceLoader.loader == null)
      {
        ResourceLoader resourceLoader = new ResourceLoader();
        // Only the first stored instance is kept; a racing thread's instance is discarded and the
        // shared field is returned, so callers share one loader.
        Interlocked.CompareExchange<ResourceLoader>(ref ResourceLoader.loader, resourceLoader, (ResourceLoader) null);
      }
      return ResourceLoader.loader;
    }

    private static CultureInfo Culture => (CultureInfo) null;

    public static ResourceManager Resources => Kl6.cJ(Kl6.Dlh).resources;

    public static string GetString(string name, params object[] args)
    {
      ResourceLoader resourceLoader = Kl6.cJ(Kl6.Dlh);
      if (resourceLoader == null)
        return (string) null;
      string format = zU8.cJ(resourceLoader.resources, name, Fvd.cJ(Fvd.ylY), zU8.RUT);
      // With null or empty args, the resource text is returned unformatted.
      if (args == null || args.Length == 0)
        return format;
      for (int index = 0; index < args.Length; ++index)
      {
        string argument = args[index] as string;
        // When Q5.cJ gives more than 1024, the argument is replaced by pa.cJ on hG5.cJ(argument,
        // 0, 1021) and a text from rx.cJ. The replacement is written into the caller's own args
        // array.
        if (argument != null && Q5.cJ(argument, Q5.HLL) > 1024)
          args[index] = pa.cJ(hG5.cJ(argument, 0, 1021, hG5.MG0), rx.cJ(36024, rx.m9), pa.ug);
      }
      return WUX.cJ(Fvd.cJ(Fvd.OCS), format, args, WUX.PUn);
    }

    public static string GetString(string name)
    {
      ResourceLoader resourceLoader = Kl6.cJ(Kl6.Dlh);
      if (resourceLoader == null)
        return (string) null;
      return zU8.cJ(resourceLoader.resources, name, Fvd.cJ(Fvd.ylY), zU8.RUT);
    }

    public static string GetString(string name, out bool usedFallback)
    {
      // usedFallback is always false. The name goes through Gu.cJ, as in the localized attributes,
      // not through the ResourceManager.
      usedFallback = false;
      return Gu.cJ(name, Gu.Ie2);
    }

    public static object GetObject(string name)
    {
      ResourceLoader resourceLoader = Kl6.cJ(Kl6.Dlh);
      if (resourceLoader == null)
        return (object) null;
      return ulq.cJ(resourceLoader.resources, name, Fvd.cJ(Fvd.ylY), ulq.flj);
    }
  }
}
