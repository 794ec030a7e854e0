/*
 * The members that every table repository holds under "Public IRepository<T> Members": listing,
 * creating, deleting, updating and counting the rows of one table as entities of type T.
 */
using System.Collections.Generic;

namespace YoutubeInformationCRUD
{
	public interface IRepository<T>
	{
		List<T> ToList();
		T[] ToArray();
		List<T> ToList(int count);
		T[] ToArray(int count);
		void Create(T item);
		void Create(IEnumerable<T> items);
		void Delete(T item);
		void Delete(IEnumerable<T> items);
		int Purge();
		void Update(T item);
		void Update(IEnumerable<T> items);
		int Count();
	}
}
