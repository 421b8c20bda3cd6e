// Stand-in for UnityEngine.Mesh: vertex, uv and triangle arrays (copied on get and set) and the built-in shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Mesh() { }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); } }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.m_Vertices = m_Vertices;
            m.m_UV = m_UV;
            m.m_Triangles = m_Triangles;
            return m;
        }

        static readonly Dictionary<string, Mesh> s_Builtin = new Dictionary<string, Mesh>();

        // The engine's primitive meshes, shared like assets: "Quad", "Plane", "Cube", "Sphere".
        public static Mesh GetBuiltin(string name)
        {
            Mesh m;
            if (s_Builtin.TryGetValue(name, out m)) return m;
            switch (name)
            {
                case "Quad": m = Quad(); break;
                case "Plane": m = Plane(); break;
                case "Cube": m = Cube(); break;
                case "Sphere": m = Sphere(); break;
                default: throw new ArgumentException("No built-in mesh " + name);
            }
            m.name = name;
            s_Builtin[name] = m;
            return m;
        }

        static Mesh Make(Vector3[] v, Vector2[] uv, int[] t)
        {
            Mesh m = new Mesh();
            m.m_Vertices = v; m.m_UV = uv; m.m_Triangles = t;
            return m;
        }

        static Mesh Quad()
        {
            return Make(
                new[] { new Vector3(-.5f, -.5f, 0f), new Vector3(.5f, -.5f, 0f), new Vector3(-.5f, .5f, 0f), new Vector3(.5f, .5f, 0f) },
                new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) },
                new[] { 0, 3, 1, 3, 0, 2 });
        }

        // 10x10 units on XZ, 11x11 vertices, uv follows x and z.
        static Mesh Plane()
        {
            Vector3[] v = new Vector3[121];
            Vector2[] uv = new Vector2[121];
            List<int> t = new List<int>();
            for (int r = 0; r <= 10; r++)
                for (int c = 0; c <= 10; c++)
                {
                    v[r * 11 + c] = new Vector3(c - 5f, 0f, r - 5f);
                    uv[r * 11 + c] = new Vector2(c / 10f, r / 10f);
                    if (r < 10 && c < 10)
                    {
                        int i = r * 11 + c;
                        t.AddRange(new[] { i, i + 11, i + 1, i + 1, i + 11, i + 12 });
                    }
                }
            return Make(v, uv, t.ToArray());
        }

        // 24 vertices, four a face, each face 0..1 in uv.
        static Mesh Cube()
        {
            float h = .5f;
            Vector3[] v = {
                new Vector3(h, -h, h), new Vector3(-h, -h, h), new Vector3(h, h, h), new Vector3(-h, h, h),
                new Vector3(h, h, -h), new Vector3(-h, h, -h), new Vector3(h, -h, -h), new Vector3(-h, -h, -h),
                new Vector3(h, h, h), new Vector3(-h, h, h), new Vector3(h, h, -h), new Vector3(-h, h, -h),
                new Vector3(h, -h, -h), new Vector3(h, -h, h), new Vector3(-h, -h, h), new Vector3(-h, -h, -h),
                new Vector3(-h, -h, h), new Vector3(-h, h, h), new Vector3(-h, h, -h), new Vector3(-h, -h, -h),
                new Vector3(h, -h, -h), new Vector3(h, h, -h), new Vector3(h, h, h), new Vector3(h, -h, h) };
            Vector2[] uv = {
                new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1),
                new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 1),
                new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 0), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0),
                new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            int[] t = { 0, 2, 3, 0, 3, 1, 8, 4, 5, 8, 5, 9, 10, 6, 7, 10, 7, 11,
                12, 13, 14, 12, 14, 15, 16, 17, 18, 16, 18, 19, 20, 21, 22, 20, 22, 23 };
            return Make(v, uv, t);
        }

        // Radius 0.5 lat-long sphere; u runs around the y axis, v from the bottom pole (0) to the top (1).
        static Mesh Sphere()
        {
            const int lon = 24, lat = 16;
            Vector3[] v = new Vector3[(lon + 1) * (lat + 1)];
            Vector2[] uv = new Vector2[v.Length];
            List<int> t = new List<int>();
            for (int j = 0; j <= lat; j++)
            {
                double th = Math.PI * j / lat;
                for (int i = 0; i <= lon; i++)
                {
                    double ph = 2 * Math.PI * i / lon;
                    int k = j * (lon + 1) + i;
                    v[k] = new Vector3((float)(-Math.Sin(th) * Math.Cos(ph)) * .5f, (float)-Math.Cos(th) * .5f, (float)(-Math.Sin(th) * Math.Sin(ph)) * .5f);
                    uv[k] = new Vector2((float)i / lon, (float)j / lat);
                    if (i < lon && j < lat)
                        t.AddRange(new[] { k, k + lon + 1, k + 1, k + 1, k + lon + 1, k + lon + 2 });
                }
            }
            return Make(v, uv, t.ToArray());
        }
    }
}
