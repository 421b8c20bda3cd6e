/*
 * Data holder for a scene's name and the names of its game objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace uPromise.Test
{
    public class MockScene
    {
        public string SceneName { get; set; }

        public List<string> GameObjects { get; set; }
    }
}
