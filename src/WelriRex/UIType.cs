/*
 * Page kinds; a PopUp page is never pushed on the page stack.
 */
namespace WelriRex
{
    public enum UIType
    {
        Normal,
        PopUp
    }
}
