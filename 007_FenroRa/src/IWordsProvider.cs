/*
 * Async word queries driven by an SQLCommanderBase. They return a partial or a full list, where
 * getAllWords takes an optional list callback, and they check whether a word exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public interface IWordsProvider
    {
        Task<List<WordStructure>> getSomeWordsAsync(SQLCommanderBase commander);

        Task<List<WordStructure>> getAllWords(SQLCommanderBase commander =null, Action<List<WordStructure>> action =null);

        Task<bool> isHas(WordStructure word);
    }
}
