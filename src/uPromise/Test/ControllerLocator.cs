/*
 * Maps a scene name to a new controller instance on each call. Only SceneA and SceneB are
 * recognised, and any other name throws NotImplementedException.
 */
using System;
using UnityEngine;

namespace uPromise.Test
{
    public class ControllerLocator
    {
        public ISceneController Locate(string sceneName)
        {
            switch (sceneName)
            {
                case "SceneA": return new SceneAController();
                case "SceneB": return new SceneBController();
                default: throw new NotImplementedException();
            }
        }
    }
}
