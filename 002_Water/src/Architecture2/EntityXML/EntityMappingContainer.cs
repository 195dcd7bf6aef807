/*
 * Keeps one static, process-wide table of EntityMapping objects, keyed by the fully qualified name
 * of the mapped entity class. Add registers or replaces a mapping, and Get looks one up and throws
 * when it is absent.
 */
using System;
using System.Collections.Generic;
using Water.Architecture2.Model;
using Water.Resources.Globalize;
namespace Water.Architecture2.EntityXML
{
    /// <summary>
    /// 映射容器类
    /// </summary>
    internal static class EntityMappingContainer
    {
        /// <summary>
        /// 映射容器
        /// </summary>
        private static Dictionary<string, EntityMapping> entityMappings = new Dictionary<string, EntityMapping>();

        /// <summary>
        /// 向容器中添加相应的EntityMapping
        /// </summary>
        /// <param name="key">映射的实体类完全限定名</param>
        /// <param name="entityMapping">EntityMapping对象</param>
        internal static void Add(string key, EntityMapping entityMapping)
        {
            // Removing an existing key first makes Add replace the entry instead of throwing on a
            // duplicate key, so the last mapping registered for a name wins.
            if (entityMappings.ContainsKey(key))
                entityMappings.Remove(key);
            entityMappings.Add(key, entityMapping);
        }

        /// <summary>
        /// 从容器中获取特定的EntityMapping对象
        /// </summary>
        /// <param name="key">映射的实体类完全限定名</param>
        /// <returns>返回EntityMapping对象</returns>
        internal static EntityMapping Get(string key)
        {
            if (entityMappings.ContainsKey(key))
                return entityMappings[key];
            else
                throw new Exception(string.Format(ExceptionResource.ExceptionEntityNotFound, key));
        }

        // <summary>
        // 得到容器对象
        // </summary>
        internal static Dictionary<string, EntityMapping> EntityMappings
        {
            // Returns the live dictionary itself, not a copy, so changes made through it affect
            // what Add and Get see.
            get
            {
                return entityMappings;
            }
        }
    }
}
