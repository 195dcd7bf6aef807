/*
 * Converts between RefMode values and text: ToRefMode reads ref-mode attribute text
 * case-insensitively, and ToRefModeString gives the SQL join keyword for a value.
 */
using System;

namespace Water.Architecture2.EntityXML
{
    internal class RefModeConvert
    {
        /// <summary>
        /// Spaced and joined forms both match after lowercasing, so Left Join gives LeftJoin;
        /// unmatched text, including an empty string, falls back to InnerJoin, and a null argument
        /// throws at ToLower.
        /// </summary>
        internal static RefMode ToRefMode(string refMode)
        {
            switch (refMode.ToLower())
            {
                case "inner join":
                case "innerjoin":
                    return RefMode.InnerJoin;
                case "left join":
                case "leftjoin":
                    return RefMode.LeftJoin;
                case "right join":
                case "rightjoin":
                    return RefMode.RightJoin;
                case "full join":
                case "fulljoin":
                    return RefMode.FullJoin;
                case "cross join":
                case "crossjoin":
                    return RefMode.CrossJoin;
                default:
                    return RefMode.InnerJoin;
            }
        }

        /// <summary>
        /// Returns uppercase keywords; a value outside the five names, such as (RefMode)9, also
        /// yields INNER JOIN.
        /// </summary>
        internal static string ToRefModeString(RefMode refMode)
        {
            string refModeString = string.Empty;

            switch (refMode)
            {
                case RefMode.InnerJoin:
                    refModeString = "INNER JOIN";
                    break;
                case RefMode.LeftJoin:
                    refModeString = "LEFT JOIN";
                    break;
                case RefMode.RightJoin:
                    refModeString = "RIGHT JOIN";
                    break;
                case RefMode.FullJoin:
                    refModeString = "FULL JOIN";
                    break;
                case RefMode.CrossJoin:
                    refModeString = "CROSS JOIN";
                    break;
                default:
                    refModeString = "INNER JOIN";
                    break;
            }

            return refModeString;
        }
    }
}
