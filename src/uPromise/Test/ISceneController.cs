/*
 * Declares an empty marker interface for scene controllers.
 */
namespace uPromise.Test
{
    public interface ISceneController
    {
    }
}
