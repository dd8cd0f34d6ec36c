/*
 * Decides whether a string belongs to any of a group of sets. The group is picked at construction
 * by one or two integers and fetched from one BiHuaInformationImp that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenroRa;

namespace LorreTia
{
    public class BiHuaFilterImp : IBiHuaFilter
    {
        private static BiHuaInformation biHuaInformation = new BiHuaInformationImp();
        private List<Set<string>> biHuaSet;

        public BiHuaFilterImp(int firstBiHua, int secondBiHua)
        {
            this.biHuaSet = biHuaInformation.getBiHuaSet(firstBiHua, secondBiHua);
        }

        public BiHuaFilterImp(int firstBiHua)
        {
            this.biHuaSet = biHuaInformation.getBiHuaSet(firstBiHua);
        }

        /// <summary>
        /// Checks the sets in order and stops with true at the first set that contains zi. An empty
        /// list gives false.
        /// </summary>
        public bool isWeNeed(string zi)
        {
            foreach (var set in biHuaSet)
            {
                if (set.Contains(zi))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
