/*
 * Builds a mock scene with three named objects and returns a promise from
 * PromiseFactory.StartNewDeferred that resolves with that scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace uPromise.Test
{
    public class SceneLoader
    {
        public Promise<MockScene> Load(string sceneName)
        {
            // The format fills {0} with the scene name and {1} with 3, the same value passed as
            // the delay below.
            Debug.Log(string.Format("SceneLoader.Load - init scene loading delay by {1}s. SceneName={0}", sceneName, 3f));

            var mockScene = new MockScene
                {
                    SceneName = sceneName,
                    GameObjects = new List<string>() {"_app", "floor", "main camera"}
                };
            return PromiseFactory.StartNewDeferred<MockScene>(x => x.Resolve(mockScene), 3f);
        }
    }
}
