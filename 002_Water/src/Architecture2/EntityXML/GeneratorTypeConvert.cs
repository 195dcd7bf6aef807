/*
 * Turns the generator attribute of a key-property into a GeneratorType; EntityMapping then keeps
 * only Sequence keys in AutoGenerators.
 */
using System;

namespace Water.Architecture2.EntityXML
{
    internal class GeneratorTypeConvert
    {
        /// <summary>
        /// Matching ignores case. Anything else becomes None. A null argument throws.
        /// </summary>
        internal static GeneratorType ToGeneratorType(string generatorType)
        {
            // Lower-casing first lets "Sequence" and "SEQUENCE" match the same case.
            switch (generatorType.ToLower())
            {
                case "assigned":
                    return GeneratorType.Assigned;
                case "indentity":
                    return GeneratorType.Indentity;
                case "sequence":
                    return GeneratorType.Sequence;
                default:
                    return GeneratorType.None;
            }
        }
    }
}
