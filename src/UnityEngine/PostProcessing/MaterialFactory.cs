/*
 * Caches one Material per shader name, so post-processing effects can request the same material
 * repeatedly without creating new ones. Get builds a material on the first request for a name, and
 * Dispose destroys all cached materials and empties the cache.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    // Small material pool handler
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                // An unknown shader throws ArgumentException and nothing is cached, so a later
                // call looks the name up again.
                var shader = Shader.Find(shaderName);
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps the text after the last '/', so "Hidden/Post FX/Bloom" becomes
                // "PostFX - Bloom"; with no slash, LastIndexOf returns -1 and the whole name is
                // used.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var mat in m_Materials.Values)
            {
                GraphicsUtils.Destroy(mat);
            }

            m_Materials.Clear();
        }
    }
}
