// LoginPanel imports this namespace; the image cache manager itself is global.
namespace GalnetixImageCache
{
}
