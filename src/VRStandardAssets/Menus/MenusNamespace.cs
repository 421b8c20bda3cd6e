namespace VRStandardAssets.Menus
{
    // CgiManager imports this namespace; nothing in it is used.
    internal static class MenusNamespace
    {
    }
}
