using System.Collections;

namespace Water.Web.Prompt
{
    /// <summary>
    /// leading text interface
    /// </summary>
    public interface IPrompt
    {        
        /// <summary>
        ///  Gets the cue text collection.
        /// </summary>
        /// <param name="xmlFileName_or_TableName"> configuration file name or table name, if it is created from the database will not need to files and data in their own structure.</param>
        /// <returns> Collection of leading text list is not empty </returns>
        Hashtable   GetPrompts(string xmlFileName_or_TableName);     
    }
}
