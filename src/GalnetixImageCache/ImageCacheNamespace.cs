namespace GalnetixImageCache
{
    // LoginPanel imports this namespace; the image cache manager itself is global.
    internal static class ImageCacheNamespace
    {
    }
}
