/*
 * Keeps a serializable map from shader name to its property names and types on a singleton
 * MonoBehaviour, and lists which properties of a given shader are textures.
 */
using System;
using System.Collections.Generic;

namespace Eel
{
public class ShadersProperties : SingletonMonoBehaviour<ShadersProperties>
    {
        public enum ShaderPropertyType
        {
            Color,
            Vector,
            Float,
            Range,
            TexEnv,
        }

        [Serializable]
        public class PropertiesDict : SerializableDictionary<string, ShaderPropertyType>
        {

        }

        [Serializable]
        public class ShadersPropertiesDict : SerializableDictionary<string, PropertiesDict>
        {

        }

        public ShadersPropertiesDict shaderDatas = new ShadersPropertiesDict();

        public List<string> GetAllTextureProperties(string shaderName)
        {
            List<string> ret = new List<string>();
            // An unknown shader name yields an empty list rather than null.
            if (shaderDatas.ContainsKey(shaderName))
            {
                // Keys are copied into a list before the loop. The TexEnv entries come back in the
                // dictionary's key order.
                List<string> keys = new List<string>();
                keys.AddRange(shaderDatas[shaderName].Keys);

                foreach (var key in keys)
                {
                    if (shaderDatas[shaderName][key] == ShaderPropertyType.TexEnv)
                    {
                        ret.Add(key);
                    }
                }
            }

            return ret;
        }
    }
}
