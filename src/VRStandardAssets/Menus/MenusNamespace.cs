// CgiManager imports this namespace; nothing in it is used.
namespace VRStandardAssets.Menus
{
}
