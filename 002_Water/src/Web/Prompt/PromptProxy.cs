using System;
using Water.Architecture2.EntityXML;
using Water.Architecture2.Model;

namespace Water.Web.Prompt
{
    /// <summary>
    /// 提示文本: the prompts that the loaded entity mappings give.
    /// </summary>
    public static class PromptProxy
    {
        /// <summary>
        /// The prompt of key "TABLE.NAME" (NAME is a property name or a column). A key without a
        /// prompt comes back as it is.
        /// </summary>
        public static string GetPromptDesc(string key)
        {
            if (key == null)
                return null;
            int dot = key.LastIndexOf('.');
            string table = dot < 0 ? string.Empty : key.Substring(0, dot);
            string name = key.Substring(dot + 1);
            foreach (EntityMapping mapping in EntityMappingContainer.EntityMappings.Values)
            {
                if (!string.Equals(mapping.Table, table, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (PropertyNode node in mapping.PropertyNodes)
                {
                    if (!string.IsNullOrEmpty(node.Prompt)
                        && (string.Equals(node.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(node.Column, name, StringComparison.OrdinalIgnoreCase)))
                        return node.Prompt;
                }
            }
            return key;
        }
    }
}
