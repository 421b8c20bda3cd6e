/*
 * Declares an empty scene controller implementing only ISceneController.
 */
namespace uPromise.Test
{
    public class SceneBController : ISceneController
    {
    }
}
