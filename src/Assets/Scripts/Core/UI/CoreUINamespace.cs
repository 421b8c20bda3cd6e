// LoginPanel imports this namespace; nothing in it is used.
namespace Assets.Scripts.Core.UI
{
}
