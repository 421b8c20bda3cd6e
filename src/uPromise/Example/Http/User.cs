/*
 * Data holder for a user's id, name, score and level.
 */
using UnityEngine;

namespace uPromise.Example.Http
{
    public class User
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Score { get; set; }

        public string Level { get; set; }
    }
}
