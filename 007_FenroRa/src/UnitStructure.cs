/*
 * A named unit identified by a single store char, with a char array listing its parts. Equality
 * through equels looks only at store, and contains scans structure.
 */
using System;

namespace FenroRa
{
    public class UnitStructure
    {
        public String name;
        public char store;
        public char[] structure;

		public UnitStructure(String name, char store, char[] structure)
        {
            this.name = name;
            this.store = store;
            this.structure = structure;
        }

		/// <summary>
		/// 判断两个单元之间是否相等
		/// </summary>
		/// <param name="structure"></param>
		/// <returns></returns>
		public bool equels(UnitStructure structure)
		{
			// Name and structure are ignored, so two units with the same store compare equal.
			// Equals and GetHashCode are not overridden, so hash-based collections do not use this
			// comparison.
			return structure.store == this.store;
		}

        public String getName()
        {
            return name;
        }

        public void setName(String name)
        {
            this.name = name;
        }

        public char getStore()
        {
            return store;
        }

        public void setStore(char store)
        {
            this.store = store;
        }

        public char[] getStructure()
        {
            return structure;
        }

        public void setStructure(char[] structure)
        {
            this.structure = structure;
        }

        public bool contains(char n)
        {
            // Needs a non-null structure. The scan runs in array order and returns at the first
            // match.
            foreach (char n1 in structure)
            {
                if (n1 == n)
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
