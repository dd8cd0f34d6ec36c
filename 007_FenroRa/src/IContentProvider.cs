/*
 * IContentProvider asynchronously returns a list of class-grouped content; each IContentWithClass
 * gives its class name and loads its WordStructure list asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public interface IContentProvider<T> where T: IContentWithClass
    {
        Task<List<T>> getContentWithClass();
    }

    public interface IContentWithClass
    {
        string getClassName();

        Task<List<WordStructure>> GetContents();
    }
}
