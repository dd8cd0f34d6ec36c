/*
 * Pairs a class name with a list of WordStructure items, both fixed at construction. GetContents
 * returns that same list object, not a copy, as an already-completed task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public class ContentWithClassImp : IContentWithClass
    {
        private String name;
        private List<WordStructure> structures;

        public ContentWithClassImp(String name, List<WordStructure> structures)
        {
            this.name = name;
            this.structures = structures;
        }

        public string getClassName()
        {
            return name;
        }

        public async Task<List<WordStructure>> GetContents()
        {
            return structures;
        }
    }
}
