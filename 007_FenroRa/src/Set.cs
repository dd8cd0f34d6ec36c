/*
 * A HashSet<T> under another name; it adds no members.
 */
using System.Collections.Generic;

namespace FenroRa
{
	public class Set<T> : HashSet<T>
	{
        
		
	}
}
