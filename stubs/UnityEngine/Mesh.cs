// Stand-in for UnityEngine.Mesh: uv and triangle arrays (copied on get and set) and the built-in shapes' usual uv.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        /// <summary>
        /// There is no setter here, unlike Unity's Mesh.triangles, so a mesh's triangle list can't
        /// be replaced.
        /// </summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } }

        internal Mesh Copy() { return Make(m_UV, m_Triangles); }

        static readonly Dictionary<string, Mesh> s_Builtin = new Dictionary<string, Mesh>();

        // The engine's primitive meshes, shared like assets: "Quad", "Cube", "Sphere".
        internal static Mesh GetBuiltin(string name)
        {
            Mesh m;
            if (s_Builtin.TryGetValue(name, out m)) return m;
            switch (name)
            {
                case "Quad": m = Quad(); break;
                case "Cube": m = Cube(); break;
                case "Sphere": m = Sphere(); break;
                default: throw new ArgumentException("No built-in mesh " + name);
            }
            return s_Builtin[name] = m;
        }

        static Mesh Make(Vector2[] uv, int[] t)
        {
            Mesh m = new Mesh();
            m.m_UV = uv; m.m_Triangles = t;
            return m;
        }

        static Mesh Quad()
        {
            return Make(new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) }, new[] { 0, 3, 1, 3, 0, 2 });
        }

        // 24 vertices, four a face, each face 0..1 in uv.
        static Mesh Cube()
        {
            Vector2[] uv = {
                new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1),
                new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 1),
                new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 0), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            int[] t = { 0, 2, 3, 0, 3, 1, 8, 4, 5, 8, 5, 9, 10, 6, 7, 10, 7, 11,
                12, 13, 14, 12, 14, 15, 16, 17, 18, 16, 18, 19, 20, 21, 22, 20, 22, 23 };
            return Make(uv, t);
        }

        // A lat-long sphere; u runs around the y axis, v from the bottom pole (0) to the top (1).
        static Mesh Sphere()
        {
            const int lon = 24, lat = 16;
            Vector2[] uv = new Vector2[(lon + 1) * (lat + 1)];
            List<int> t = new List<int>();
            for (int j = 0; j <= lat; j++)
                for (int i = 0; i <= lon; i++)
                {
                    int k = j * (lon + 1) + i;
                    uv[k] = new Vector2((float)i / lon, (float)j / lat);
                    if (i < lon && j < lat)
                        t.AddRange(new[] { k, k + lon + 1, k + 1, k + 1, k + lon + 1, k + lon + 2 });
                }
            return Make(uv, t.ToArray());
        }
    }
}
