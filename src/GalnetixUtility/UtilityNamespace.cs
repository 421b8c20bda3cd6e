// YKAllCategoryItem imports this namespace; nothing in it is used.
namespace GalnetixUtility
{
}
