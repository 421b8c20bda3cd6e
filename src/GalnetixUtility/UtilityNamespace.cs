namespace GalnetixUtility
{
    // YKAllCategoryItem imports this namespace; nothing in it is used.
    internal static class UtilityNamespace
    {
    }
}
