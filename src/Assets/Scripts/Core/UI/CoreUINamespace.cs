namespace Assets.Scripts.Core.UI
{
    // LoginPanel imports this namespace; nothing in it is used.
    internal static class CoreUINamespace
    {
    }
}
