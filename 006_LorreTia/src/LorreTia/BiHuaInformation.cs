/*
 * Leaves to subclasses how groups of string sets are built from one or two integers. Also keeps a
 * fixed table of five UnitStructure entries, each pairing a one-character name with a char code
 * from 0 to 4. getRightBiHuaStructure finds an entry by its name.
 */
using System.Collections.Generic;
using System.Linq;
using FenroRa;

namespace LorreTia
{
    public abstract class BiHuaInformation
    {
        private static readonly int HENG = 0;
        private static readonly int SHU = 1;
        private static readonly int PIE = 2;
        private static readonly int NA = 3;
        private static readonly int ZHE = 4;
        private static readonly UnitStructure HENG_STRUCTRUE = new UnitStructure("一", (char)HENG, null);
        private static readonly UnitStructure SHU_STRUCTRUE = new UnitStructure("丨", (char)SHU, null);
        private static readonly UnitStructure PIE_STRUCTRUE = new UnitStructure("丿", (char)PIE, null);
        private static readonly UnitStructure NA_STRUCTRUE = new UnitStructure("丶", (char)NA, null);
        private static readonly UnitStructure ZHE_STRUCTRUE = new UnitStructure("乛", (char)ZHE, null);
        /// <summary>
        /// The array order follows the codes 0 to 4, so each entry's index equals its code.
        /// </summary>
        private static readonly UnitStructure[] BIHUA_STRUCTRUE = new UnitStructure[]
        {
            HENG_STRUCTRUE,
            SHU_STRUCTRUE,
            PIE_STRUCTRUE,
            NA_STRUCTRUE,
            ZHE_STRUCTRUE
        };

        public abstract List<Set<string>> getBiHuaSet(int firstBiHua, int secondBiHua);

        public abstract List<Set<string>> getBiHuaSet(int firstBiHua);

        /// <summary>
        /// Returns the first entry whose getName result equals content. Enumerable.First throws
        /// InvalidOperationException when no entry matches, so unknown input fails instead of
        /// returning null.
        /// </summary>
        public static UnitStructure getRightBiHuaStructure(string content)
        {
            return BIHUA_STRUCTRUE.First(i => i.getName().Equals(content));
        }
    }
}
